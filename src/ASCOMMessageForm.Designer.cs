namespace _renrotia
{
    partial class ASCOMMessageForm
    {
        private System.Windows.Forms.TextBox textMessages;

        private void InitializeComponent()
        {
            this.textMessages = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textMessages
            // 
            this.textMessages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textMessages.Multiline = true;
            this.textMessages.Name = "textMessages";
            this.textMessages.ReadOnly = true;
            this.textMessages.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textMessages.TabStop = false;
            // 
            // ASCOMMessageForm
            // 
            this.ClientSize = new System.Drawing.Size(400, 200);
            this.Controls.Add(this.textMessages);
            this.Name = "ASCOMMessageForm";
            this.Text = "Driver messages";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ASCOMMessageForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
