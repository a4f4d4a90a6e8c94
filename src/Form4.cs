using System.Windows.Forms;

namespace _renrotia
{
    /// <summary>
    /// The mount's LAN settings: DHCP or a static address.
    /// </summary>
    public partial class Form4 : Form
    {
        public Form4()
        {
            InitializeComponent();
        }
    }
}
