namespace _renrotia
{
    partial class Form3
    {
        private System.Windows.Forms.TextBox textDocumentation;

        private void InitializeComponent()
        {
            this.textDocumentation = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textDocumentation
            // 
            this.textDocumentation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textDocumentation.Multiline = true;
            this.textDocumentation.Name = "textDocumentation";
            this.textDocumentation.ReadOnly = true;
            this.textDocumentation.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textDocumentation.TabStop = false;
            this.textDocumentation.Text = "The cylaVia Mount Configurator reads and writes the settings of the mount through its ASCOM driver.\r\n" +
                "\r\n" +
                "MENUS\r\n" +
                "Mount > Setup driver...: the driver's setup dialog, while disconnected.\r\n" +
                "Mount > Connect, Disconnect: connects to the mount, or disconnects and empties the table.\r\n" +
                "Configuration > Backup configuration...: writes every row of the table to a .configuration file with a checksum, once the table has been read in full.\r\n" +
                "Configuration > Restore configuration...: checks the whole file and its checksum, then writes each value that differs.\r\n" +
                "Network > Configure LAN..., Configure WLAN...: the mount's wired and wireless network, when the mount has them.\r\n" +
                "Help > Show documentation..., About...\r\n" +
                "\r\n" +
                "THE TABLE\r\n" +
                "The mount's settings are read every two seconds and listed under \"--- category ---\" headers. Settings the mount does not let you change cannot be edited. Binary data rows have Backup data... and Restore data... buttons that save the data to a file and send such a file back.\r\n" +
                "\r\n" +
                "EDITING\r\n" +
                "On/off and choices are taken at once; numbers, angles and text are checked as you type, IP addresses and masks when they are due. A value that is not valid turns the box Salmon and is not sent. While a change waits, the setting's name is SteelBlue. About two seconds after the last change the value is written to the mount; when the mount's value is shown again the name turns black.\r\n" +
                "\r\n" +
                "ANGLES\r\n" +
                "Degrees, arcminutes and arcseconds: 45° 30' 15.5\", 45d 30m 15s or 45 30 15.5. Hours and minutes: 1h 30m, 1:30 or 1 30. A leading - makes the whole angle negative. Fewer numbers may be given, the first one's sign (°, ' or \") telling its unit, and only the last number may have decimals: 45.5° or 30' 15\".";
            // 
            // Form3
            // 
            this.ClientSize = new System.Drawing.Size(500, 400);
            this.Controls.Add(this.textDocumentation);
            this.Name = "Form3";
            this.Text = "Documentation";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form3_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
