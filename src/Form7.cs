using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace _renrotia
{
    /// <summary>
    /// WLAN settings from a scan: choosing a network found checks its security button.
    /// </summary>
    public partial class Form7 : Form
    {
        /// <summary>
        /// ESSID to security: -1 open, 0 WEP, 1 or 2 WPA.
        /// </summary>
        public Dictionary<string, int> ESSID_to_security_dic = new Dictionary<string, int>();

        public Form7()
        {
            InitializeComponent();
        }

        private void comboESSID_SelectedIndexChanged(object sender, EventArgs e)
        {
            string essid = comboESSID.SelectedItem as string;
            int security;
            if (essid == null || !ESSID_to_security_dic.TryGetValue(essid, out security))
            {
                return;
            }
            if (security == -1)
            {
                radioSecurityOpen.Checked = true;
            }
            else if (security == 0)
            {
                radioSecurityWEP.Checked = true;
            }
            else
            {
                radioSecurityWPA.Checked = true;
            }
        }
    }
}
