// Stand-in for the mount driver's setup dialog: it sets the port the driver connects on.
using System.Windows.Forms;

namespace ASCOM.DriverAccess
{
    public partial class SetupDialogForm : Form
    {
        public SetupDialogForm()
        {
            InitializeComponent();
        }
    }
}
