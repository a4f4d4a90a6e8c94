/*
 * Drives the program's main window from xUnit tests by reflecting on MainForm's private fields and
 * methods. A driver owns one shown MainForm. Tests read its controls, call its timer handler by
 * hand and click its menu items. A menu click that opens a modal dialog only returns once the
 * dialog closes, so the answer must be registered first with Answer or one of its helpers. Each of
 * those arms a WinForms timer that keeps ticking inside the modal loop and closes the matching
 * form. Dispose tears down those timers and every open form, so each test that builds its own
 * driver starts from a new window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using _renrotia;
using ASCOM.DeviceInterface;
using ASCOM.tenmicron_mount.auxiliary;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MountConfigurator.Tests
{
    /// <summary>
    /// Drives MainForm as a user does: made and shown as Program makes it, its menu items
    /// clicked, and its dialogs answered from timers that tick in their modal loops.
    /// </summary>
    public sealed class MainFormDriver : IDisposable
    {
        public readonly MainForm Form = new MainForm();
        public readonly List<string> MessageBoxes = new List<string>();
        private readonly List<System.Windows.Forms.Timer> answers = new List<System.Windows.Forms.Timer>();

        public MainFormDriver()
        {
            // Show raises Load, so MainForm's load-time setup has run before a test touches it.
            Form.Show();
        }

        public void Dispose()
        {
            // Timers are disposed first, which stops them, so none can fire on a form that is
            // being torn down.
            answers.ForEach(timer => timer.Dispose());
            // OpenForms is copied first, because disposing a form removes it from that collection
            // and would break a live enumeration.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                form.Dispose();
            }
            Form.Dispose();
        }

        public static object Field(object o, string name)
        {
            // Looks up an instance field of the object's runtime type, private or public. GetField
            // returns null for an unknown name, so a misspelled name ends in a
            // NullReferenceException rather than a failed assertion.
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        public object Field(string name)
        {
            return Field(Form, name);
        }

        public object Call(string name, params object[] args)
        {
            // Only non-public instance methods are found. Invoke writes by-ref and out results
            // back into args, which is how callers read results from methods such as
            // TryParseAngle.
            return typeof(MainForm).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Form, args);
        }

        public ITelescopeV3 Scope
        {
            get { return (ITelescopeV3)Field("scope"); }
        }

        public AccessProprietarycylaViaThroughAction Mount
        {
            get { return (AccessProprietarycylaViaThroughAction)Field("tenmicron_interface"); }
        }

        public string Status
        {
            get { return ((ToolStripStatusLabel)Field("toolStripStatusLabel1")).Text; }
        }

        public MainForm.TMPropertyPanel Table
        {
            get { return (MainForm.TMPropertyPanel)Field("tablepanel"); }
        }

        public void Click(string menuItem)
        {
            ((ToolStripMenuItem)Field(menuItem)).PerformClick();
        }

        /// <summary>
        /// One tick of Timer1, the two-second read of the mount's properties.
        /// </summary>
        public void Tick()
        {
            // The handler is invoked directly, so each call is one read step with no wait for the
            // timer's interval.
            Call("Timer1_Tick", Form, EventArgs.Empty);
        }

        public void Connect()
        {
            Click("connectToolStripMenuItem");
            // Properties may arrive over several ticks; after ten ticks the assertion below fails
            // the test.
            for (int i = 0; i < 10 && !(bool)Field("status_all_returned"); i++)
            {
                Tick();
            }
            Assert.True((bool)Field("status_all_returned"));
        }

        public Label Label(string name)
        {
            // Column 0 holds the label and column 1 the value control, both on the row
            // FindTableRow reports for the name.
            return (Label)Table.GetControlFromPosition(0, (int)Call("FindTableRow", name));
        }

        public Control Value(string name)
        {
            return Table.GetControlFromPosition(1, (int)Call("FindTableRow", name));
        }

        /// <summary>
        /// A choice made by the user: SelectionChangeCommitted is raised only by the user.
        /// </summary>
        public static void Choose(ComboBox combo, int index)
        {
            // Setting SelectedIndex raises only SelectedIndexChanged, so the protected
            // OnSelectionChangeCommitted is invoked as well to reach handlers that react to user
            // choices.
            combo.SelectedIndex = index;
            typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(combo, new object[] { EventArgs.Empty });
        }

        public int PendingCommits
        {
            get { return ((System.Collections.ICollection)Field("commit_times")).Count; }
        }

        /// <summary>
        /// Runs the program's timers until every pending change is written and shown again.
        /// </summary>
        public void WaitForCommits(params string[] names)
        {
            // A label that has turned back to black is taken as the sign that the written value
            // was read back and shown. The wait also needs commit_times to be empty.
            PumpUntil(() => PendingCommits == 0 && names.All(name => Label(name).ForeColor == Color.Black));
        }

        public static void PumpUntil(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!condition())
            {
                // The deadline is ten seconds after the first check; the assertion throws once it
                // has passed.
                Assert.True(DateTime.Now < end, "timed out");
                // DoEvents processes queued messages, which lets the form's own timers tick on
                // this thread. The sleep keeps the loop from spinning.
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// The property's value as the mount holds it, read through the program's driver link.
        /// </summary>
        public string MountValue(string name)
        {
            // Restarts the driver's property read, then repeats ReadProperties until it reports
            // the read complete.
            Mount.ResetProperties();
            while (!Mount.ReadProperties())
            {
            }
            string value = null;
            string next;
            do
            {
                string[] fields = Mount.GetNextProperty(out next);
                // If the same name is reported more than once, the last value wins. An absent name
                // returns null. The loop ends when GetNextProperty reports an empty name.
                if (next == name)
                {
                    value = fields[2];
                }
            }
            while (next != "");
            return value;
        }

        /// <summary>
        /// Answers the next visible form that match picks, once it is shown.
        /// </summary>
        public void Answer(Func<Form, bool> match, Action<Form> answer)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            // Ticks keep arriving while a dialog runs its modal loop, because that loop pumps the
            // same message queue.
            timer.Tick += (s, e) =>
            {
                // Hidden forms are skipped, so a dialog is answered only once it is on screen.
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
                if (form != null)
                {
                    // The timer is stopped before answering, so each call answers exactly one
                    // form; a second dialog needs another call.
                    timer.Stop();
                    answer(form);
                }
            };
            // The timer is kept so that Dispose can stop it if no matching form ever appears.
            answers.Add(timer);
            timer.Start();
        }

        public void AnswerDialog(Form dialog, Action fill, DialogResult result = DialogResult.OK)
        {
            Answer(f => f == dialog, f =>
            {
                fill();
                // Setting DialogResult on a modal form closes it and makes ShowDialog return that
                // result. fill runs first, so the program sees the filled controls.
                f.DialogResult = result;
            });
        }

        /// <summary>
        /// Mono's file dialog: the second ComboBox holds the file name.
        /// </summary>
        public void AnswerFileDialog(string path)
        {
            Answer(f => f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm", f =>
            {
                // This throws if the dialog lacks a second ComboBox or a Save or Open button.
                f.Controls.OfType<ComboBox>().ElementAt(1).Text = path;
                f.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
            });
        }

        public void AnswerMessageBoxes()
        {
            Answer(f => f.GetType().Name == "MessageBoxForm", f =>
            {
                MessageBoxes.Add((string)Field(f, "msgbox_text"));
                f.DialogResult = DialogResult.OK;
                // Re-arms a fresh timer, so every later message box is also recorded and answered,
                // in order. Each box adds one timer to answers.
                AnswerMessageBoxes();
            });
        }
    }
}
