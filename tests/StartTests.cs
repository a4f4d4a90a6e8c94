/*
 * Checks the main window as it first opens: its title, the four top menus, a Telescope driver
 * object and a disconnected status.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MountConfigurator.Tests
{
    public class StartTests
    {
        [Fact]
        public void Start_OpensTheMainWindowDisconnectedWithTheDriverFromItsProgId()
        {
            using (MainFormDriver app = new MainFormDriver())
            {
                Assert.Equal("cylaVia Mount Configurator", app.Form.Text);
                Assert.Equal(new[] { "&Mount", "&Configuration", "&Network", "&Help" }, ((MenuStrip)app.Field("menuStrip1")).Items.Cast<ToolStripItem>().Select(item => item.Text));
                Assert.IsType<ASCOM.DriverAccess.Telescope>(app.Scope);
                Assert.Equal("Disconnected", app.Status);
                // A tick while disconnected adds no rows to the property table.
                app.Tick();
                Assert.Equal(0, app.Table.GetRowCount());
            }
        }
    }
}
