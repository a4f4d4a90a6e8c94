/*
 * Exercises the LAN and WLAN dialogs from the Network menu. Each dialog is answered by a timer,
 * then the test reads back what the mount holds by sending GIP, GIPW and GWID through the
 * program's telescope object. Each dialog answer is good for one showing, so it is armed again
 * before every click.
 */
using System.Linq;
using System.Windows.Forms;
using _renrotia;
using Xunit;

namespace MountConfigurator.Tests
{
    public class NetworkTests
    {
        [Fact]
        public void LAN_ShowsTheMountsSettings_SetsAStaticAddressThenDHCP_AndReportsARefusal()
        {
            using (MainFormDriver app = new MainFormDriver())
            {
                app.Connect();
                // Armed for the whole test so that the refusal message at the end is recorded
                // instead of blocking.
                app.AnswerMessageBoxes();
                Form4 lan = (Form4)app.Field("myForm4");
                string shown = null;
                app.AnswerDialog(lan, () =>
                {
                    // Captures what the dialog shows before editing: address, netmask, gateway and
                    // the state of radioButton2.
                    shown = lan.textBox1.Text + "," + lan.textBox2.Text + "," + lan.textBox3.Text + "," + lan.radioButton2.Checked;
                    lan.radioButton2.Checked = true;
                    lan.textBox1.Text = "192.0.2.50";
                    lan.textBox3.Text = "192.0.2.254";
                });
                app.Click("configureLANToolStripMenuItem");
                Assert.Equal("192.0.2.10,255.255.255.0,192.0.2.1,True", shown);
                // The reply lists address, netmask, gateway and a mode letter. radioButton2 gives
                // S, and radioButton1 gives D, as the next step shows.
                Assert.Equal("192.0.2.50,255.255.255.0,192.0.2.254,S", app.Scope.CommandString("GIP", false));

                app.AnswerDialog(lan, () => lan.radioButton1.Checked = true);
                app.Click("configureLANToolStripMenuItem");
                Assert.EndsWith(",D", app.Scope.CommandString("GIP", false));

                app.AnswerDialog(lan, () =>
                {
                    lan.radioButton2.Checked = true;
                    // An octet of 300 is out of range, so this setting is refused: exactly one
                    // message is recorded and the mount stays on D.
                    lan.textBox1.Text = "192.0.2.300";
                });
                app.Click("configureLANToolStripMenuItem");
                Assert.Equal(new[] { "Error configuring LAN" }, app.MessageBoxes);
                Assert.EndsWith(",D", app.Scope.CommandString("GIP", false));
            }
        }

        [Fact]
        public void WLAN_ByHand_SendsTheTypedSettings()
        {
            using (MainFormDriver app = new MainFormDriver())
            {
                app.Connect();
                Form5 choice = (Form5)app.Field("myForm5");
                Form6 wlan = (Form6)app.Field("myForm6");
                string shown = null;
                // Both dialogs are armed before the click, because the manual form opens only
                // after the choice form closes.
                app.AnswerDialog(choice, () => choice.radioButton1.Checked = true);
                app.AnswerDialog(wlan, () =>
                {
                    shown = wlan.textBox1.Text;
                    wlan.textBox1.Text = "Dome, east";
                    wlan.radioButton1.Checked = true;
                    wlan.textBox2.Text = "secret";
                    wlan.textBox4.Text = "192.0.2.31";
                    wlan.textBox3.Text = "255.255.255.0";
                });
                app.Click("configureWLANToolStripMenuItem");
                Assert.Equal("Observatory", shown);
                // The comma in the network name comes back escaped as $2c.
                Assert.Equal("Dome$2c east", app.Scope.CommandString("GWID", false));
                Assert.Equal("192.0.2.31,255.255.255.0,192.0.2.1,S", app.Scope.CommandString("GIPW", false));
            }
        }

        [Fact]
        public void WLAN_FromAScan_ChoosingANetworkChecksItsSecurity()
        {
            using (MainFormDriver app = new MainFormDriver())
            {
                app.Connect();
                Form5 choice = (Form5)app.Field("myForm5");
                Form7 scan = (Form7)app.Field("myForm7");
                // radioButton2 picks the scan route, which leads to Form7.
                app.AnswerDialog(choice, () => ((RadioButton)choice.Controls["radioButton2"]).Checked = true);
                app.AnswerDialog(scan, () =>
                {
                    Assert.Equal(new[] { "Observatory", "Dome", "Guest", "Workshop" }, scan.comboESSID.Items.Cast<string>());
                    Assert.True(scan.radioSecurityWPA.Checked);
                    Assert.True(scan.radioDHCP.Checked);
                    // Selecting a scanned network sets the security radio to that network's type:
                    // Guest is open and Dome uses WEP.
                    scan.comboESSID.SelectedIndex = 2;
                    Assert.True(scan.radioSecurityOpen.Checked);
                    scan.comboESSID.SelectedIndex = 1;
                    Assert.True(scan.radioSecurityWEP.Checked);
                    scan.textKEY.Text = "secret";
                });
                app.Click("configureWLANToolStripMenuItem");
                Assert.Equal("Dome", app.Scope.CommandString("GWID", false));
                Assert.EndsWith(",D", app.Scope.CommandString("GIPW", false));
            }
        }
    }
}
