/*
 * Tests that edits in the form's value controls are marked as pending, written to the mount after
 * a delay and then shown again, and that invalid values are flagged and never sent. Each test
 * connects, changes the controls directly, then waits until the pending commits drain before
 * reading the values stored on the simulated mount.
 */
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Xunit;

namespace MountConfigurator.Tests
{
    public class EditTests
    {
        [Fact]
        public void Edits_OfEachTypeAreWrittenAfterTheDelayAndShownAgain()
        {
            using (MainFormDriver app = new MainFormDriver())
            {
                app.Connect();
                // Choose selects by index: index 1 stores "1", and Tracking speed index 2 stores
                // "2", which is Solar in the mount's option list.
                MainFormDriver.Choose((ComboBox)app.Value("Refraction correction"), 1);
                MainFormDriver.Choose((ComboBox)app.Value("Tracking speed"), 2);
                app.Value("Dome radius (m)").Text = "2.25";
                app.Value("Site latitude").Text = "-33° 52' 04.5\"";
                app.Value("Site name").Text = "Dark Sky Site";
                string[] names = { "Refraction correction", "Tracking speed", "Dome radius (m)", "Site latitude", "Site name" };
                foreach (string name in names)
                {
                    // Until its commit happens, each edited row's label is expected to be
                    // SteelBlue.
                    Assert.Equal(Color.SteelBlue, app.Label(name).ForeColor);
                }

                app.WaitForCommits(names);
                Assert.Equal("1", app.MountValue("Refraction correction"));
                Assert.Equal("2", app.MountValue("Tracking speed"));
                Assert.Equal("2.25", app.MountValue("Dome radius (m)"));
                // Latitude is stored in arcseconds: 33·3600 + 52·60 + 4.5 = 121924.5, made
                // negative by the minus sign. The value is parsed with the invariant culture so
                // the decimal point is read the same way everywhere.
                Assert.Equal(-121924.5, double.Parse(app.MountValue("Site latitude"), CultureInfo.InvariantCulture));
                Assert.Equal("Dark Sky Site", app.MountValue("Site name"));
                // After the write and the reread, the text shows the mount's value formatted back
                // into the same degrees, minutes and seconds form.
                Assert.Equal("-33° 52' 04.5\"", app.Value("Site latitude").Text);
            }
        }

        [Fact]
        public void IPAddressAndMaskEdits_AreWrittenWhenDue()
        {
            using (MainFormDriver app = new MainFormDriver())
            {
                app.Connect();
                app.Value("Dome controller address").Text = "192.0.2.21";
                app.Value("Dome controller netmask").Text = "255.255.0.0";
                // The two edits queue two separate commits, one per row, before either one is
                // written.
                Assert.Equal(2, app.PendingCommits);
                app.WaitForCommits("Dome controller address", "Dome controller netmask");
                Assert.Equal("192.0.2.21", app.MountValue("Dome controller address"));
                Assert.Equal("255.255.0.0", app.MountValue("Dome controller netmask"));
            }
        }

        [Fact]
        public void InvalidValues_TurnSalmonNowOrWhenDue_AndAreNotSent()
        {
            using (MainFormDriver app = new MainFormDriver())
            {
                app.Connect();
                // "!" is not among the characters listed for Site name in the mount's table, and
                // 31 is beyond the 30 in Slew settle time's entry.
                app.Value("Site name").Text = "Home!";
                app.Value("Slew settle time (s)").Text = "31";
                app.Value("Site longitude").Text = "12.5° 30'";
                app.Value("Dome controller netmask").Text = "255.0.255.0";
                Assert.Equal(Color.Salmon, app.Value("Site name").BackColor);
                Assert.Equal(Color.Salmon, app.Value("Slew settle time (s)").BackColor);
                Assert.Equal(Color.Salmon, app.Value("Site longitude").BackColor);

                // Unlike the other three, the netmask is only expected to turn Salmon after the
                // pending commits have drained.
                MainFormDriver.PumpUntil(() => app.PendingCommits == 0);
                Assert.Equal(Color.Salmon, app.Value("Dome controller netmask").BackColor);
                // The mount still holds all of its original table values, so none of the four
                // invalid edits was sent.
                Assert.Equal("Backyard", app.MountValue("Site name"));
                Assert.Equal("3", app.MountValue("Slew settle time (s)"));
                Assert.Equal("-4500", app.MountValue("Site longitude"));
                Assert.Equal("255.255.255.0", app.MountValue("Dome controller netmask"));
            }
        }
    }
}
