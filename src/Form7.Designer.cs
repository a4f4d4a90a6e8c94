namespace _renrotia
{
    partial class Form7
    {
        private System.Windows.Forms.Label labelESSID;
        public System.Windows.Forms.ComboBox comboESSID;
        private System.Windows.Forms.GroupBox groupSecurity;
        public System.Windows.Forms.RadioButton radioSecurityOpen;
        public System.Windows.Forms.RadioButton radioSecurityWEP;
        public System.Windows.Forms.RadioButton radioSecurityWPA;
        private System.Windows.Forms.Label labelKEY;
        public System.Windows.Forms.TextBox textKEY;
        private System.Windows.Forms.GroupBox groupAddress;
        public System.Windows.Forms.RadioButton radioDHCP;
        private System.Windows.Forms.RadioButton radioStaticIP;
        private System.Windows.Forms.Label labelIP;
        public System.Windows.Forms.TextBox textIP;
        private System.Windows.Forms.Label labelMASK;
        public System.Windows.Forms.TextBox textMASK;
        private System.Windows.Forms.Label labelGW;
        public System.Windows.Forms.TextBox textGW;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;

        private void InitializeComponent()
        {
            this.labelESSID = new System.Windows.Forms.Label();
            this.comboESSID = new System.Windows.Forms.ComboBox();
            this.groupSecurity = new System.Windows.Forms.GroupBox();
            this.radioSecurityOpen = new System.Windows.Forms.RadioButton();
            this.radioSecurityWEP = new System.Windows.Forms.RadioButton();
            this.radioSecurityWPA = new System.Windows.Forms.RadioButton();
            this.labelKEY = new System.Windows.Forms.Label();
            this.textKEY = new System.Windows.Forms.TextBox();
            this.groupAddress = new System.Windows.Forms.GroupBox();
            this.radioDHCP = new System.Windows.Forms.RadioButton();
            this.radioStaticIP = new System.Windows.Forms.RadioButton();
            this.labelIP = new System.Windows.Forms.Label();
            this.textIP = new System.Windows.Forms.TextBox();
            this.labelMASK = new System.Windows.Forms.Label();
            this.textMASK = new System.Windows.Forms.TextBox();
            this.labelGW = new System.Windows.Forms.Label();
            this.textGW = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupSecurity.SuspendLayout();
            this.groupAddress.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelESSID
            // 
            this.labelESSID.AutoSize = true;
            this.labelESSID.Location = new System.Drawing.Point(12, 15);
            this.labelESSID.Name = "labelESSID";
            this.labelESSID.Text = "Network:";
            // 
            // comboESSID
            // 
            this.comboESSID.Location = new System.Drawing.Point(110, 12);
            this.comboESSID.Name = "comboESSID";
            this.comboESSID.Size = new System.Drawing.Size(150, 21);
            this.comboESSID.TabIndex = 0;
            this.comboESSID.SelectedIndexChanged += new System.EventHandler(this.comboESSID_SelectedIndexChanged);
            // 
            // groupSecurity
            // 
            this.groupSecurity.Controls.Add(this.radioSecurityOpen);
            this.groupSecurity.Controls.Add(this.radioSecurityWEP);
            this.groupSecurity.Controls.Add(this.radioSecurityWPA);
            this.groupSecurity.Location = new System.Drawing.Point(12, 40);
            this.groupSecurity.Name = "groupSecurity";
            this.groupSecurity.Size = new System.Drawing.Size(248, 45);
            this.groupSecurity.TabIndex = 1;
            this.groupSecurity.TabStop = false;
            this.groupSecurity.Text = "Security";
            // 
            // radioSecurityOpen
            // 
            this.radioSecurityOpen.Location = new System.Drawing.Point(10, 18);
            this.radioSecurityOpen.Name = "radioSecurityOpen";
            this.radioSecurityOpen.Size = new System.Drawing.Size(60, 20);
            this.radioSecurityOpen.TabIndex = 0;
            this.radioSecurityOpen.Text = "Open";
            // 
            // radioSecurityWEP
            // 
            this.radioSecurityWEP.Location = new System.Drawing.Point(90, 18);
            this.radioSecurityWEP.Name = "radioSecurityWEP";
            this.radioSecurityWEP.Size = new System.Drawing.Size(60, 20);
            this.radioSecurityWEP.TabIndex = 1;
            this.radioSecurityWEP.Text = "WEP";
            // 
            // radioSecurityWPA
            // 
            this.radioSecurityWPA.Checked = true;
            this.radioSecurityWPA.Location = new System.Drawing.Point(170, 18);
            this.radioSecurityWPA.Name = "radioSecurityWPA";
            this.radioSecurityWPA.Size = new System.Drawing.Size(60, 20);
            this.radioSecurityWPA.TabIndex = 2;
            this.radioSecurityWPA.TabStop = true;
            this.radioSecurityWPA.Text = "WPA";
            // 
            // labelKEY
            // 
            this.labelKEY.AutoSize = true;
            this.labelKEY.Location = new System.Drawing.Point(12, 95);
            this.labelKEY.Name = "labelKEY";
            this.labelKEY.Text = "Key:";
            // 
            // textKEY
            // 
            this.textKEY.Location = new System.Drawing.Point(110, 92);
            this.textKEY.Name = "textKEY";
            this.textKEY.Size = new System.Drawing.Size(150, 20);
            this.textKEY.TabIndex = 2;
            // 
            // groupAddress
            // 
            this.groupAddress.Controls.Add(this.radioDHCP);
            this.groupAddress.Controls.Add(this.radioStaticIP);
            this.groupAddress.Location = new System.Drawing.Point(12, 118);
            this.groupAddress.Name = "groupAddress";
            this.groupAddress.Size = new System.Drawing.Size(248, 45);
            this.groupAddress.TabIndex = 3;
            this.groupAddress.TabStop = false;
            this.groupAddress.Text = "Address";
            // 
            // radioDHCP
            // 
            this.radioDHCP.Location = new System.Drawing.Point(10, 18);
            this.radioDHCP.Name = "radioDHCP";
            this.radioDHCP.Size = new System.Drawing.Size(60, 20);
            this.radioDHCP.TabIndex = 0;
            this.radioDHCP.Text = "DHCP";
            // 
            // radioStaticIP
            // 
            this.radioStaticIP.Checked = true;
            this.radioStaticIP.Location = new System.Drawing.Point(90, 18);
            this.radioStaticIP.Name = "radioStaticIP";
            this.radioStaticIP.Size = new System.Drawing.Size(120, 20);
            this.radioStaticIP.TabIndex = 1;
            this.radioStaticIP.TabStop = true;
            this.radioStaticIP.Text = "Static address";
            // 
            // labelIP
            // 
            this.labelIP.AutoSize = true;
            this.labelIP.Location = new System.Drawing.Point(12, 173);
            this.labelIP.Name = "labelIP";
            this.labelIP.Text = "IP address:";
            // 
            // textIP
            // 
            this.textIP.Location = new System.Drawing.Point(110, 170);
            this.textIP.Name = "textIP";
            this.textIP.Size = new System.Drawing.Size(150, 20);
            this.textIP.TabIndex = 4;
            // 
            // labelMASK
            // 
            this.labelMASK.AutoSize = true;
            this.labelMASK.Location = new System.Drawing.Point(12, 199);
            this.labelMASK.Name = "labelMASK";
            this.labelMASK.Text = "Mask:";
            // 
            // textMASK
            // 
            this.textMASK.Location = new System.Drawing.Point(110, 196);
            this.textMASK.Name = "textMASK";
            this.textMASK.Size = new System.Drawing.Size(150, 20);
            this.textMASK.TabIndex = 5;
            // 
            // labelGW
            // 
            this.labelGW.AutoSize = true;
            this.labelGW.Location = new System.Drawing.Point(12, 225);
            this.labelGW.Name = "labelGW";
            this.labelGW.Text = "Gateway:";
            // 
            // textGW
            // 
            this.textGW.Location = new System.Drawing.Point(110, 222);
            this.textGW.Name = "textGW";
            this.textGW.Size = new System.Drawing.Size(150, 20);
            this.textGW.TabIndex = 6;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(104, 256);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 7;
            this.buttonOK.Text = "OK";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(185, 256);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 8;
            this.buttonCancel.Text = "Cancel";
            // 
            // Form7
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(274, 292);
            this.Controls.Add(this.labelESSID);
            this.Controls.Add(this.comboESSID);
            this.Controls.Add(this.groupSecurity);
            this.Controls.Add(this.labelKEY);
            this.Controls.Add(this.textKEY);
            this.Controls.Add(this.groupAddress);
            this.Controls.Add(this.labelIP);
            this.Controls.Add(this.textIP);
            this.Controls.Add(this.labelMASK);
            this.Controls.Add(this.textMASK);
            this.Controls.Add(this.labelGW);
            this.Controls.Add(this.textGW);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form7";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Configure WLAN from a scan";
            this.groupSecurity.ResumeLayout(false);
            this.groupSecurity.PerformLayout();
            this.groupAddress.ResumeLayout(false);
            this.groupAddress.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
