using System;
using System.Windows.Forms;

namespace _renrotia
{
    /// <summary>
    /// Lists the driver's messages. Closing it only hides it, so later messages still show.
    /// </summary>
    public partial class ASCOMMessageForm : Form
    {
        public ASCOMMessageForm()
        {
            InitializeComponent();
        }

        public void AddMessage(string message)
        {
            textMessages.AppendText(message + Environment.NewLine);
            Show();
        }

        private void ASCOMMessageForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }
    }
}
