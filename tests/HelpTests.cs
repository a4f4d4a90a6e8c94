using System.Windows.Forms;
using Xunit;

namespace MountConfigurator.Tests
{
    public class HelpTests
    {
        [Fact]
        public void Documentation_OpensAgainAfterItWasClosed()
        {
            using (MainFormDriver app = new MainFormDriver())
            {
                // Field reads the form's myForm3 instance, so the test checks that this same
                // window object becomes visible again after Close.
                Form documentation = (Form)app.Field("myForm3");
                app.Click("showDocumentationToolStripMenuItem");
                Assert.True(documentation.Visible);
                documentation.Close();
                Assert.False(documentation.Visible);
                app.Click("showDocumentationToolStripMenuItem");
                Assert.True(documentation.Visible);
            }
        }

        [Fact]
        public void About_ShowsTheProductVersionAndCopyright()
        {
            using (MainFormDriver app = new MainFormDriver())
            {
                Form about = (Form)app.Field("AboutBox");
                string shown = null;
                // The handler runs for the About form only: it records its three labels and
                // presses OK so that the menu click can return.
                app.Answer(f => f == about, f =>
                {
                    shown = f.Controls["labelProductName"].Text + "|" + f.Controls["labelVersion"].Text + "|" + f.Controls["labelCopyright"].Text;
                    ((Button)f.Controls["okButton"]).PerformClick();
                });
                app.Click("aboutToolStripMenuItem");
                Assert.Equal("cylaVia Mount Configurator|Version 1.0.0.0|Copyright © 2026 the cylaVia developers", shown);
                // The About box is kept in a field of the form and is no longer visible after OK.
                Assert.False(about.Visible);
            }
        }
    }
}
