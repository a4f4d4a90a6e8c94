/*
 * Checks connecting, the property table, disconnecting and a refused port through the main window,
 * reached from its menus as a user would. Each test builds its own MainFormDriver, so the port,
 * the table and the message window start fresh. Where a click opens the setup dialog, the answer
 * is armed before the click.
 */
using System.Linq;
using System.Windows.Forms;
using ASCOM.DriverAccess;
using Xunit;

namespace MountConfigurator.Tests
{
    public class MountTests
    {
        private static void SetPort(MainFormDriver app, string port)
        {
            // Armed before the click, since the click does not return until SetupDialogForm
            // closes.
            app.Answer(f => f is SetupDialogForm, f =>
            {
                ((SetupDialogForm)f).textPort.Text = port;
                f.DialogResult = DialogResult.OK;
            });
            app.Click("setupDriverToolStripMenuItem");
        }

        [Fact]
        public void Connect_OnThePortSetInSetup_ShowsTheMountAndEnablesNetwork()
        {
            using (MainFormDriver app = new MainFormDriver())
            {
                SetPort(app, "COM3");
                app.Connect();
                // The status line carries the mount's reported name and version and the port typed
                // in setup.
                Assert.Equal("Connected: Simulated mount version 3.1.4 on COM3", app.Status);
                Assert.True(((ToolStripMenuItem)app.Field("configureLANToolStripMenuItem")).Enabled);
                Assert.True(((ToolStripMenuItem)app.Field("configureWLANToolStripMenuItem")).Enabled);
                // While connected, Connect is disabled and both network items become usable.
                Assert.False(((ToolStripMenuItem)app.Field("connectToolStripMenuItem")).Enabled);
            }
        }

        [Fact]
        public void Table_ShowsEachPropertyUnderItsCategoryWithTheControlOfItsType()
        {
            using (MainFormDriver app = new MainFormDriver())
            {
                app.Click("connectToolStripMenuItem");
                // One tick after connecting, properties are still being read, which the second
                // status label shows.
                app.Tick();
                Assert.Equal("reading properties...", ((ToolStripStatusLabel)app.Field("toolStripStatusLabel2")).Text);
                app.Connect();
                Assert.Equal("", ((ToolStripStatusLabel)app.Field("toolStripStatusLabel2")).Text);

                // Collects the column 0 text of every row: property labels, plus category header
                // rows written as --- name ---.
                var rows = Enumerable.Range(0, app.Table.GetRowCount()).Select(row => app.Table.GetControlFromPosition(0, row).Text).ToList();
                string[,] expected =
                {
                    { "Dual tracking", "Drive", "ComboBoxOnOff" },
                    { "Tracking speed", "Drive", "ComboBoxChoice" },
                    { "Refraction correction", "Local data - Refraction", "ComboBoxOnOff" },
                    { "Dome radius (m)", "Dome", "TextBoxWithNumberParameters" },
                    { "Timezone", "Local data", "TextBoxWithAngleParameters" },
                    { "Site name", "Local data", "TextBoxWithStringParameters" },
                    { "PEC correction data", "A-PEC", "PanelWithBinaryData" },
                    { "Dome controller address", "Other", "TextBoxWithIPParameters" },
                    { "Dome controller netmask", "Other", "TextBoxWithIPMaskParameters" },
                };
                for (int i = 0; i < expected.GetLength(0); i++)
                {
                    int row = rows.IndexOf(expected[i, 0]);
                    // The nearest header above a property's row must be its category. For example,
                    // Refraction correction must sit below --- Local data - Refraction ---, not
                    // below plain Local data.
                    Assert.Equal("--- " + expected[i, 1] + " ---", rows.Take(row).Last(text => text.StartsWith("--- ")));
                    Assert.Equal(expected[i, 2], app.Value(expected[i, 0]).GetType().Name);
                }
                // Angles appear as degrees, minutes and seconds, and the timezone appears as hours
                // and minutes.
                Assert.Equal("45° 30' 15.5\"", app.Value("Site latitude").Text);
                Assert.Equal("1h 00m", app.Value("Timezone").Text);
                Assert.True(((TextBox)app.Value("Firmware version")).ReadOnly);
                Assert.False(((TextBox)app.Value("Site name")).ReadOnly);
                // Both binary panels contain a restore button, but it is visible only for the user
                // object database.
                Assert.True(app.Value("User object database").Controls.Cast<Control>().Single(c => c.Text == "Restore data...").Visible);
                Assert.False(app.Value("PEC correction data").Controls.Cast<Control>().Single(c => c.Text == "Restore data...").Visible);

                Control siteName = app.Value("Site name");
                // After removal the panel no longer knows the control and reports row -1.
                app.Table.RemoveControl(siteName);
                Assert.Equal(-1, app.Table.GetRowFromControl(siteName));
            }
        }

        [Fact]
        public void Disconnect_EmptiesTheTable_AndDropsItsPendingWrites()
        {
            using (MainFormDriver app = new MainFormDriver())
            {
                app.Connect();
                // Typing a value queues a pending write for Site name.
                app.Value("Site name").Text = "Home";
                app.Click("disconnectToolStripMenuItem");
                Assert.Equal("Disconnected", app.Status);
                // The table is emptied on the next tick, not by the click itself.
                app.Tick();
                Assert.Equal(0, app.Table.GetRowCount());
                // The queued write must drain while disconnected; otherwise the test fails after
                // ten seconds.
                MainFormDriver.PumpUntil(() => app.PendingCommits == 0);
                Assert.False(((ToolStripMenuItem)app.Field("configureLANToolStripMenuItem")).Enabled);
            }
        }

        [Fact]
        public void RefusedPort_ShowsTheDriverMessage_AgainAfterTheMessageWindowWasClosed()
        {
            using (MainFormDriver app = new MainFormDriver())
            {
                // XYZ is a port the driver refuses to open.
                SetPort(app, "XYZ");
                Form messages = (Form)app.Field("myForm2");
                app.Click("connectToolStripMenuItem");
                // A refused connect leaves the program disconnected and opens the message window
                // with the driver's text.
                Assert.Equal("Disconnected", app.Status);
                Assert.True(messages.Visible);
                Assert.Contains("Cannot open port XYZ", messages.Controls[0].Text);

                // Closing the window must leave it usable. The next refusal shows it again, and
                // its text still holds the first message, so the line appears twice.
                messages.Close();
                Assert.False(messages.Visible);
                app.Click("connectToolStripMenuItem");
                Assert.True(messages.Visible);
                Assert.Equal(2, messages.Controls[0].Text.Split('\n').Count(line => line.Contains("Cannot open port XYZ")));
            }
        }
    }
}
