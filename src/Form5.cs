using System.Windows.Forms;

namespace _renrotia
{
    /// <summary>
    /// Chooses how the WLAN is set up: settings typed by hand, or a scan for networks.
    /// </summary>
    public partial class Form5 : Form
    {
        public Form5()
        {
            InitializeComponent();
        }
    }
}
