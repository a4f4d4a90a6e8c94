using System.Windows.Forms;

namespace _renrotia
{
    /// <summary>
    /// WLAN settings typed by hand.
    /// </summary>
    public partial class Form6 : Form
    {
        public Form6()
        {
            InitializeComponent();
        }
    }
}
