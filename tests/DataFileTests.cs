/*
 * Tests backing up and restoring binary property data and whole configurations through files, by
 * driving MainForm through MainFormDriver with the simulated mount behind it. Each test connects,
 * answers the next file dialog with a fresh temporary path, presses a row button or menu item,
 * then checks either the file's bytes or the values stored on the mount. Message box texts are
 * captured once AnswerMessageBoxes has been called, and then compared in order.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MountConfigurator.Tests
{
    public class DataFileTests
    {
        private static string NewPath(string extension)
        {
            // A GUID in "N" format gives 32 hex digits with no dashes, so every call yields a
            // distinct file name in the temp folder.
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
        }

        /// <summary>
        /// Looks among the child controls of the property's value control for the button with this
        /// text; Single throws when none or more than one matches, which fails the test.
        /// </summary>
        private static void PressRowButton(MainFormDriver app, string name, string text)
        {
            ((Button)app.Value(name).Controls.Cast<Control>().Single(c => c.Text == text)).PerformClick();
        }

        [Fact]
        public void BinaryData_IsSavedAsLengthAndBytes_SentBackFromSuchAFile_AndAFailureIsReported()
        {
            using (MainFormDriver app = new MainFormDriver())
            {
                app.Connect();
                string path = NewPath(".objects");
                app.AnswerFileDialog(path);
                PressRowButton(app, "User object database", "Backup data...");
                byte[] saved;
                Assert.True(app.Mount.GetBinaryProperty("User object database", out saved));
                byte[] file = File.ReadAllBytes(path);
                // The backup file is a 4-byte Int32 length, read back with BitConverter in the
                // machine's byte order, followed by exactly that many data bytes.
                Assert.Equal(saved.Length, BitConverter.ToInt32(file, 0));
                Assert.Equal(saved, file.Skip(4));

                // Handmade file: the header 3,0,0,0 reads as length 3, so Restore is expected to
                // send the bytes 7, 8 and 9 to the mount.
                File.WriteAllBytes(path, new byte[] { 3, 0, 0, 0, 7, 8, 9 });
                app.AnswerFileDialog(path);
                PressRowButton(app, "User object database", "Restore data...");
                byte[] restored;
                app.Mount.GetBinaryProperty("User object database", out restored);
                Assert.Equal(new byte[] { 7, 8, 9 }, restored);

                // Two bytes are too short even for the 4-byte length header, so this restore is
                // expected to report a failure.
                File.WriteAllBytes(path, new byte[] { 3, 0 });
                // Capturing has to be switched on before the click that raises the message box.
                app.AnswerMessageBoxes();
                app.AnswerFileDialog(path);
                PressRowButton(app, "User object database", "Restore data...");
                Assert.Equal(new[] { "Unable to set binary data" }, app.MessageBoxes);
            }
        }

        [Fact]
        public void Configuration_BackupThenRestore_PutsBackEachValueThatDiffers()
        {
            using (MainFormDriver app = new MainFormDriver())
            {
                app.Connect();
                byte[] objects;
                app.Mount.GetBinaryProperty("User object database", out objects);
                string path = NewPath(".configuration");
                app.AnswerFileDialog(path);
                app.Click("saveConfigurationToolStripMenuItem");
                // The file is split on newlines: a "&&START&&" line, one "type,name,value" line
                // per property, such as "1,Dual tracking,1" from the mount's table entry, then
                // "&&END&&" and a last line of 22 characters.
                string[] lines = File.ReadAllText(path).Split('\n');
                Assert.Equal("&&START&&", lines[0]);
                Assert.Contains("1,Dual tracking,1", lines);
                Assert.Contains("5,Site name,Backyard", lines);
                Assert.Equal("&&END&&", lines[lines.Length - 2]);
                Assert.Equal(22, lines[lines.Length - 1].Length);

                // Each of these changes differs from the saved file, so the load has something to
                // put back for every one of them, including the binary data.
                app.Mount.SetProperty("Dual tracking", "0");
                app.Mount.SetProperty("Tracking speed", "1");
                app.Mount.SetProperty("Site name", "Elsewhere");
                app.Mount.SetBinaryProperty("User object database", new byte[] { 1 });
                // After a Tick the form shows "Elsewhere", which proves the changed values reached
                // the form before the load.
                app.Tick();
                Assert.Equal("Elsewhere", app.Value("Site name").Text);

                app.AnswerFileDialog(path);
                app.Click("loadConfigurationToolStripMenuItem");
                app.WaitForCommits("Dual tracking", "Site name");
                Assert.Equal("1", app.MountValue("Dual tracking"));
                Assert.Equal("0", app.MountValue("Tracking speed"));
                Assert.Equal("Backyard", app.MountValue("Site name"));
                byte[] restored;
                app.Mount.GetBinaryProperty("User object database", out restored);
                // Loading a configuration also puts back the User object database bytes that were
                // captured before the save.
                Assert.Equal(objects, restored);
            }
        }

        [Fact]
        public void Configuration_IsRefusedWhileDisconnected_WhileReading_AndWithABadChecksum()
        {
            using (MainFormDriver app = new MainFormDriver())
            {
                app.AnswerMessageBoxes();
                // Saving while disconnected is expected to give "Mount not connected".
                app.Click("saveConfigurationToolStripMenuItem");
                app.Click("connectToolStripMenuItem");
                app.Tick();
                // The load comes right after connecting and a single Tick; the simulated mount
                // reads at most 8 of its 14 properties per ReadProperties call, so reading is
                // still under way and "Still reading configuration" is expected.
                app.Click("loadConfigurationToolStripMenuItem");
                app.Connect();
                string path = NewPath(".configuration");
                app.AnswerFileDialog(path);
                app.Click("saveConfigurationToolStripMenuItem");
                // Changing one value in the file without updating its last line is expected to
                // give "File has invalid checksum".
                File.WriteAllText(path, File.ReadAllText(path).Replace("1,Dual tracking,1", "1,Dual tracking,0"));
                app.AnswerFileDialog(path);
                app.Click("loadConfigurationToolStripMenuItem");

                Assert.Equal(new[] { "Mount not connected", "Still reading configuration", "File has invalid checksum" }, app.MessageBoxes);
                // No commits are queued and Dual tracking is still 1, so a refused load writes
                // nothing.
                Assert.Equal(0, app.PendingCommits);
                Assert.Equal("1", app.MountValue("Dual tracking"));
            }
        }
    }
}
