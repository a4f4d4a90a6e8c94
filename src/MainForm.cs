/*
 * Shows the settings of a telescope mount, reached through an ASCOM driver, as an editable table,
 * and lets the user back them up and restore them. Every two seconds Timer1_Tick pulls property
 * descriptions from tenmicron_interface, and parse_property_parameters turns each one into a label
 * plus a typed editor row in tablepanel, reusing a row whose label text already matches. Edits are
 * validated as they are typed and queued in commit_times. The 100 ms timer sends each queued edit
 * two seconds after its last change, through the SetProperty*InDriver methods. The Configuration
 * menu writes the table to a checksummed text file and replays it, and the Network menu exchanges
 * command strings with the mount through scope.CommandString.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using ASCOM.DeviceInterface;
using ASCOM;
using ASCOM.DriverAccess;
using ASCOM.tenmicron_mount.auxiliary;


namespace _renrotia
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// The ASCOM telescope driver. The connection state, the setup dialog and the raw
        /// CommandString calls of the Network menu all go through it.
        /// </summary>
        private ITelescopeV3 scope;
        /// <summary>
        /// Wraps scope and supplies property listing, reading and writing, binary blobs and
        /// connection details. It is created right after scope in the constructor, so it stays null
        /// if creating the driver throws.
        /// </summary>
        private AccessProprietarycylaViaThroughAction tenmicron_interface;
        #region Extra forms
        /// <summary>
        /// Log window that receives every driver error through AddMessage. It is created hidden in
        /// the constructor.
        /// </summary>
        private ASCOMMessageForm myForm2;
        /// <summary>
        /// Shown modeless by the Help menu's documentation item.
        /// </summary>
        private Form3 myForm3;
        /// <summary>
        /// LAN dialog. configureLANToolStripMenuItem_Click fills its radio buttons and three text
        /// boxes before ShowDialog and reads them back afterwards.
        /// </summary>
        private Form4 myForm4;
        /// <summary>
        /// First WLAN dialog. Its radioButton1 chooses the path that enters settings directly
        /// (myForm6); otherwise the path through a network scan (myForm7) runs.
        /// </summary>
        private Form5 myForm5;
        /// <summary>
        /// WLAN dialog for the direct path. It takes the ESSID, key, address and mask.
        /// </summary>
        private Form6 myForm6;
        /// <summary>
        /// WLAN dialog for the scan path. It receives the scanned ESSIDs, together with a security
        /// code per ESSID, through ESSID_to_security_dic.
        /// </summary>
        private Form7 myForm7;
        private AboutBox1 AboutBox;
        #endregion

        /// <summary>
        /// Separator sets per angle element: keys 0–2 are degrees, arcminutes and arcseconds, and
        /// keys 5–7 are hours, minutes and seconds of time. Element [0] is what AngleText writes.
        /// TryParseAngle accepts any entry after trimming whitespace, so the empty string lets "12
        /// 30 15" parse. Keys 3 and 4 do not exist, so an element range must lie inside 0–2 or 5–7.
        /// </summary>
        private static Dictionary<int, string[]> angle_separators = new Dictionary<int, string[]> { { 0, new string[] { "°", "", "D", "d" } }, { 1, new string[] { "'", "", "M", "m" } }, { 2, new string[] { "\"", "", "S", "s" } }, { 5, new string[] { "h", "", "H", ":" } }, { 6, new string[] { "m", "", "M", ":" } }, { 7, new string[] { "s", "", "S" } } };
        /// <summary>
        /// Arcseconds in one unit of each element. One hour of time is 15° = 54000", one minute is
        /// 900" and one second is 15". Parsing multiplies by these values. Dividing an arcsecond
        /// value by the entry for last_element converts it back to the units the mount uses.
        /// </summary>
        private static Dictionary<int, int> angle_scale_seconds = new Dictionary<int, int> { { 0, 3600 }, { 1, 60 }, { 2, 1 }, { 5, 54000 }, { 6, 900 }, { 7, 15 } };

        /// <summary>
        /// Builds the designer controls first, then the hidden helper forms, then the driver
        /// objects. AddMessage in the catch depends on myForm2, so the forms must exist before the
        /// driver is acquired.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            // Padding is a struct, so it is copied, changed and assigned back. This reserves room
            // on the right as wide as a vertical scroll bar.
            Padding pad = tablepanel.Padding;
            pad.Right = SystemInformation.VerticalScrollBarWidth;
            tablepanel.Padding = pad;
            #region Initialize extra forms
            // Each helper form is created once and kept hidden. The menu handlers reuse the same
            // instance with Show or ShowDialog, so values typed earlier stay in its controls.
            myForm2 = new ASCOMMessageForm();
            myForm2.Visible = false;
            myForm3 = new Form3();
            myForm3.Visible = false;
            myForm4 = new Form4();
            myForm4.Visible = false;
            myForm5 = new Form5();
            myForm5.Visible = false;
            myForm6 = new Form6();
            myForm6.Visible = false;
            myForm7 = new Form7();
            myForm7.Visible = false;
            AboutBox = new AboutBox1();
            AboutBox.Visible = false;
            #endregion
            #region acquire ASCOM driver
            try
            {
                // DriverAccess.Telescope loads the driver registered under this program
                // identifier. A driver that cannot be created throws here.
                this.scope = new ASCOM.DriverAccess.Telescope("ASCOM.tenmicron_mount.Telescope");
                this.tenmicron_interface = new ASCOM.tenmicron_mount.auxiliary.AccessProprietarycylaViaThroughAction(this.scope);
            }
            catch (ASCOM.DriverException e)
            {
                // The error goes to the log window and the form closes. scope and
                // tenmicron_interface keep their null defaults.
                AddMessage(e.Message);
                this.Close();
            }
            #endregion
        }
        /// <summary>
        /// Sends a flag as "1" for true and "0" for false, the same encoding
        /// parse_property_parameters reads for type 1. It returns the driver's result; a
        /// DriverException is logged and reported as false.
        /// </summary>
        private bool SetPropertyBoolInDriver(string property_name, bool property_value)
        {
            try
            {
                String parameters = property_value ? "1" : "0";
                return tenmicron_interface.SetProperty(property_name, parameters);
            }
            catch (ASCOM.DriverException e)
            {
                AddMessage(e.Message);
                return false;
            }
        }
        /// <summary>
        /// Sends the selected position as an invariant integer, for example index 2 becomes "2".
        /// The position refers to the order in which the mount listed the choices.
        /// </summary>
        private bool SetPropertyChoiceInDriver(string property_name, int property_value)
        {
            try
            {
                String parameters = property_value.ToString(CultureInfo.InvariantCulture);
                return tenmicron_interface.SetProperty(property_name, parameters);
            }
            catch (ASCOM.DriverException e)
            {
                AddMessage(e.Message);
                return false;
            }
        }
        /// <summary>
        /// Uses the invariant culture, so 12.5 is sent as "12.5" even on systems whose decimal
        /// separator is a comma.
        /// </summary>
        private bool SetPropertyNumberInDriver(string property_name, double property_value)
        {
            try
            {
                String parameters = property_value.ToString(CultureInfo.InvariantCulture);
                return tenmicron_interface.SetProperty(property_name, parameters);
            }
            catch (ASCOM.DriverException e)
            {
                AddMessage(e.Message);
                return false;
            }
        }
        /// <summary>
        /// Escapes the text with escape_comm_string before sending, the form unescape_comm_string
        /// reverses. For example "a,b" is sent as "a$2cb".
        /// </summary>
        private bool SetPropertyStringInDriver(string property_name, string property_value)
        {
            try
            {
                string escaped_string = escape_comm_string(property_value);
                return tenmicron_interface.SetProperty(property_name, escaped_string);
            }
            catch (ASCOM.DriverException e)
            {
                AddMessage(e.Message);
                return false;
            }
        }
        /// <summary>
        /// IP addresses and masks are sent exactly as passed in. The callers pass trimmed text that
        /// has already been validated.
        /// </summary>
        private bool SetPropertyIPorMaskInDriver(string property_name, string property_value)
        {
            try
            {
                return tenmicron_interface.SetProperty(property_name, property_value);
            }
            catch (ASCOM.DriverException e)
            {
                AddMessage(e.Message);
                return false;
            }
        }
        /// <summary>
        /// Copies a binary property from the mount into a file. The file holds a 4-byte length
        /// followed by the raw bytes, which is the layout LoadBinaryProperty expects.
        /// </summary>
        private bool SaveBinaryProperty(string property_name, string file_name)
        {
            byte[] content;
            try
            {
                // If the driver reports failure, the method returns before any file is created or
                // truncated.
                bool status = tenmicron_interface.GetBinaryProperty(property_name, out content);
                if (!status)
                {
                    return false;
                }
                // FileMode.Create overwrites an existing file of that name.
                FileStream fstream = new FileStream(file_name, FileMode.Create);
                using (BinaryWriter wstream = new BinaryWriter(fstream))
                {
                    // BinaryWriter writes the Int32 length little-endian, so a 1000-byte blob
                    // gives a file of 1004 bytes.
                    int length = content.Count();
                    wstream.Write(length);
                    wstream.Write(content);
                }
                return true;
            }
            catch (Exception)
            {
                // Any failure, whether from the file system or from the driver, becomes false.
                // EventSaveBinaryData then shows a message.
                return false;
            }
        }
        /// <summary>
        /// Reverse of SaveBinaryProperty: reads the length prefix and that many bytes, then writes
        /// them to the mount at once.
        /// </summary>
        private bool LoadBinaryProperty(string property_name, string file_name)
        {
            try
            {
                FileStream fstream = new FileStream(file_name, FileMode.Open);
                if (fstream == null)
                {
                    return false;
                }
                byte[] content;
                using (BinaryReader rstream = new BinaryReader(fstream))
                {
                    // ReadBytes returns fewer bytes than requested when the file is shorter than
                    // its prefix claims, and it throws no exception in that case.
                    int length = rstream.ReadInt32();
                    content = rstream.ReadBytes(length);
                }
                // The driver's own success flag is returned to EventLoadBinaryData.
                return tenmicron_interface.SetBinaryProperty(property_name, content);
            }
            catch (Exception)
            {
                return false;
            }
        }
        #region Command setting
        #region Delayed commits
        /// <summary>
        /// Pending writes keyed by the editor control. Each value holds the Environment.TickCount
        /// deadline and the EventArgs to pass to the commit handler. There is one entry per
        /// control, so a later edit replaces the earlier deadline.
        /// </summary>
        Dictionary<Object, Tuple<int, EventArgs>> commit_times = new Dictionary<Object, Tuple<int, EventArgs>>();

        /// <summary>
        /// Overwrites any earlier entry for the same control, which turns a burst of edits into a
        /// single write. For example, with changes at 0, 500 and 900 ms the write becomes due at
        /// 2900 ms, not at 2000 ms.
        /// </summary>
        private void register_object_for_commit(Object s, EventArgs e, int next_commit_time)
        {
            commit_times[s] = new Tuple<int, EventArgs>(next_commit_time, e);
        }

        /// <summary>
        /// Routes a due entry to the commit handler for its editor type. Each editor class derives
        /// directly from TextBox or ComboBox, so one branch matches. The handlers read the
        /// control's text or selection as it is now, not as it was when the edit was queued.
        /// </summary>
        private void commit_object(Object s, EventArgs e)
        {
            if (s is ComboBoxOnOff)
            {
                EventComboBoxOnOffCommitFlag(s, e);
            }
            if (s is ComboBoxChoice)
            {
                EventComboBoxCommit(s, e);
            }
            if (s is TextBoxWithNumberParameters)
            {
                EventTextBoxCommitNumber(s, e);
            }
            if (s is TextBoxWithStringParameters)
            {
                EventTextBoxCommitString(s, e);
            }
            if (s is TextBoxWithIPParameters)
            {
                EventTextBoxCommitIP(s, e);
            }
            if (s is TextBoxWithIPMaskParameters)
            {
                EventTextBoxCommitIPMask(s, e);
            }
            if (s is TextBoxWithAngleParameters)
            {
                EventTextBoxCommitAngle(s, e);
            }
        }

        /// <summary>
        /// Runs on every Timer100ms tick. It commits each entry whose deadline has passed and keeps
        /// the rest.
        /// </summary>
        private void check_commit_objects()
        {
            // TickCount is an int that wraps, so the deadline is compared through a subtraction,
            // not with "<". For example, with now = 2147483000 the deadline now+2000 wraps to
            // -2147482296, yet deadline - now is still 2000, so the entry is not yet due.
            int now = Environment.TickCount;
            // The remaining entries go into a fresh dictionary because removing entries from
            // commit_times while enumerating it would throw InvalidOperationException.
            Dictionary<Object, Tuple<int, EventArgs>> new_commit_times = new Dictionary<Object, Tuple<int, EventArgs>>();
            foreach (KeyValuePair<Object, Tuple<int, EventArgs>> pair in commit_times)
            {
                if (pair.Value.Item1 - now <= 0)
                {
                    commit_object(pair.Key, pair.Value.Item2);
                }
                else
                {
                    new_commit_times.Add(pair.Key, pair.Value);
                }
            }
            // Replacing the field drops the committed entries in one step.
            commit_times = new_commit_times;
        }
        #endregion Delayed commits
        #region Event Handlers (Table/GUI)
        /// <summary>
        /// The sender is the backup button inside a PanelWithBinaryData. The property name is the
        /// text of the label in column 0 of the row that holds that panel.
        /// </summary>
        private void EventSaveBinaryData(Object sender, EventArgs e)
        {
            Button button = sender as Button;
            if (button == null)
            {
                return;
            }
            PanelWithBinaryData panel = button.Parent as PanelWithBinaryData;
            if (panel == null)
            {
                return;
            }
            int row = tablepanel.GetRowFromControl(panel);
            Label label = (Label)tablepanel.GetControlFromPosition(0, row);
            string name = label.Text;
            // typeidentifier is used both as the default extension and in the filter "<id>
            // file|*<id>". The same string is therefore expected to work as a file suffix.
            saveFileDialog1.DefaultExt = panel.typeidentifier;
            saveFileDialog1.FileName = "";
            saveFileDialog1.Filter = panel.typeidentifier + " file|*" + panel.typeidentifier;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // The dialog only picks the path; SaveBinaryProperty fetches the data and writes
                // the file.
                if (!SaveBinaryProperty(name, saveFileDialog1.FileName))
                {
                    MessageBox.Show("Unable to save binary data");
                }
            }
        }
        /// <summary>
        /// Mirror of EventSaveBinaryData. The file contents are written to the mount immediately,
        /// without going through the delayed commit queue.
        /// </summary>
        private void EventLoadBinaryData(Object sender, EventArgs e)
        {
            Button button = sender as Button;
            if (button == null)
            {
                return;
            }
            PanelWithBinaryData panel = button.Parent as PanelWithBinaryData;
            if (panel == null)
            {
                return;
            }
            int row = tablepanel.GetRowFromControl(panel);
            Label label = (Label)tablepanel.GetControlFromPosition(0, row);
            string name = label.Text;
            openFileDialog1.DefaultExt = panel.typeidentifier;
            openFileDialog1.FileName = "";
            openFileDialog1.Filter = panel.typeidentifier + " file|*" + panel.typeidentifier;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                if (!LoadBinaryProperty(name, openFileDialog1.FileName))
                {
                    MessageBox.Show("Unable to set binary data");
                }
            }
        }
        /// <summary>
        /// Handles SelectionChangeCommitted, which WinForms raises for user changes only. The label
        /// turns SteelBlue to mark an unsent change, and the write is queued for delay_amount ms
        /// later. LoadConfiguration_Click also calls this directly after changing a flag.
        /// </summary>
        private void EvComboBoxOnOffChangeFlag(Object sender, EventArgs e)
        {
            ComboBoxOnOff combo = sender as ComboBoxOnOff;
            int row = tablepanel.GetRowFromControl(combo);
            Label label = (Label)tablepanel.GetControlFromPosition(0, row);
            label.ForeColor = Color.SteelBlue;
            register_object_for_commit(sender, e, Environment.TickCount + delay_amount);
        }
        /// <summary>
        /// Wait in milliseconds between the last change of an editor and its write to the mount. It
        /// is used by every change handler.
        /// </summary>
        const int delay_amount = 2000;
        /// <summary>
        /// Commits the flag's current On state under the name shown in its row's label.
        /// </summary>
        private void EventComboBoxOnOffCommitFlag(Object sender, EventArgs e)
        {
            ComboBoxOnOff combo = sender as ComboBoxOnOff;
            int row = tablepanel.GetRowFromControl(combo);
            Label label = (Label)tablepanel.GetControlFromPosition(0, row);
            string name = label.Text;
            bool value = combo.On;
            SetPropertyBoolInDriver(name, value);
        }
        /// <summary>
        /// Same flow as EvComboBoxOnOffChangeFlag, for multi-choice combo boxes.
        /// </summary>
        private void EventComboBoxChange(Object sender, EventArgs e)
        {
            ComboBoxChoice combo = sender as ComboBoxChoice;
            int row = tablepanel.GetRowFromControl(combo);
            Label label = (Label)tablepanel.GetControlFromPosition(0, row);
            label.ForeColor = Color.SteelBlue;
            register_object_for_commit(sender, e, Environment.TickCount + delay_amount);
        }
        /// <summary>
        /// Sends the selected index. LoadConfiguration_Click calls this directly, so choices
        /// restored from a file are written at once, without a delay.
        /// </summary>
        private void EventComboBoxCommit(Object sender, EventArgs e)
        {
            ComboBoxChoice combo = sender as ComboBoxChoice;
            int row = tablepanel.GetRowFromControl(combo);
            Label label = (Label)tablepanel.GetControlFromPosition(0, row);
            string name = label.Text;
            int value = combo.SelectedIndex;
            SetPropertyChoiceInDriver(name, value);
        }
        /// <summary>
        /// Validates without writing and queues only valid text. An invalid edit leaves an earlier
        /// queue entry in place, but the commit validates again and sends nothing while the text
        /// stays invalid.
        /// </summary>
        private void EventTextBoxChangeNumber(Object s, EventArgs a)
        {
            if (s is TextBoxWithNumberParameters)
            {
                if (TextBoxValidateNumber(false, s, a))
                {
                    register_object_for_commit(s, a, Environment.TickCount + delay_amount);
                }
            }
        }
        /// <summary>
        /// Second validation at commit time, this time with commit set, so a valid value is sent to
        /// the mount.
        /// </summary>
        private void EventTextBoxCommitNumber(Object s, EventArgs a)
        {
            if (s is TextBoxWithNumberParameters)
            {
                TextBoxValidateNumber(true, s, a);
            }
        }
        /// <summary>
        /// Angle counterpart of EventTextBoxChangeNumber: queues only text that parses and lies
        /// within range.
        /// </summary>
        private void EventTextBoxChangeAngle(Object s, EventArgs a)
        {
            if (s is TextBoxWithAngleParameters)
            {
                if (TextBoxValidateAngle(false, s, a))
                {
                    register_object_for_commit(s, a, Environment.TickCount + delay_amount);
                }
            }
        }
        /// <summary>
        /// Re-parses the current text and, if it is still valid, sends it in the mount's units.
        /// </summary>
        private void EventTextBoxCommitAngle(Object s, EventArgs a)
        {
            if (s is TextBoxWithAngleParameters)
            {
                TextBoxValidateAngle(true, s, a);
            }
        }
        /// <summary>
        /// String counterpart: queues only text that passes the length and character checks.
        /// </summary>
        private void EventTextBoxChangeString(Object s, EventArgs a)
        {
            if (s is TextBoxWithStringParameters)
            {
                if (TextBoxValidateString(false, s, a))
                {
                    register_object_for_commit(s, a, Environment.TickCount + delay_amount);
                }
            }
        }
        /// <summary>
        /// Re-checks the current text and sends the trimmed string when it is valid.
        /// </summary>
        private void EventTextBoxCommitString(Object s, EventArgs a)
        {
            if (s is TextBoxWithStringParameters)
            {
                TextBoxValidateString(true, s, a);
            }
        }
        /// <summary>
        /// IP boxes are queued without any check by EventDelayedForCommit, so this commit is the
        /// only place their text is validated.
        /// </summary>
        private void EventTextBoxCommitIP(Object s, EventArgs a)
        {
            if (s is TextBoxWithIPParameters)
            {
                TextBoxValidateIP(true, s, a);
            }
        }
        /// <summary>
        /// Like EventTextBoxCommitIP, this is where a mask is first validated, just before it is
        /// sent.
        /// </summary>
        private void EventTextBoxCommitIPMask(Object s, EventArgs a)
        {
            if (s is TextBoxWithIPMaskParameters)
            {
                TextBoxValidateIPMask(true, s, a);
            }
        }
        /// <summary>
        /// Queues the edit with no validation. SetIPControl and SetIPMaskControl attach it as their
        /// TextChanged handler.
        /// </summary>
        private void EventDelayedForCommit(Object s, EventArgs e)
        {
            int next_commit_time = Environment.TickCount + delay_amount;
            register_object_for_commit(s, e, next_commit_time);
        }
        #endregion

        #region Validation methods
        /// <summary>
        /// Shared by the change path (commit false) and the commit path (commit true). Bad text
        /// turns the box Salmon and returns false; valid text clears the colour, marks the label
        /// and, when committing, sends the parsed number.
        /// </summary>
        private bool TextBoxValidateNumber(bool commit, Object sender, EventArgs e)
        {
            TextBoxWithNumberParameters box = (TextBoxWithNumberParameters)sender;
            Double min = box.min;
            Double max = box.max;
            int row = tablepanel.GetRowFromControl(box);
            Label label = (Label)tablepanel.GetControlFromPosition(0, row);
            string name = label.Text;
            string s = box.Text;
            double n;
            // Parses with the invariant culture and NumberStyles.Float, so "1e2" gives 100 and
            // "12,5" is rejected.
            if (!double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out n))
            {
                box.BackColor = Color.Salmon;
            }
            else
            {
                // The limits are inclusive: with min 0 and max 100, both 0 and 100 pass and 100.1
                // fails.
                if (n < min || n > max)
                {
                    box.BackColor = Color.Salmon;
                }
                else
                {
                    // Color.Empty restores the default background and clears an earlier Salmon
                    // mark.
                    box.BackColor = Color.Empty;
                    label.ForeColor = Color.SteelBlue;
                    if (commit)
                    {
                        // The parsed value is sent, not the raw text, so "7.50" goes out as "7.5".
                        SetPropertyNumberInDriver(name, n);
                    }
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Consumes, from start_position onward, a run made of any of the candidate substrings, and
        /// returns the run. For example, on "  12" with candidate " " from position 0 it returns "
        /// " and sets end_position to 2.
        /// </summary>
        private string get_string_while(string s, string[] acceptable_substrings, int start_position, out int end_position)
        {
            end_position = start_position;
            int n = s.Length;
            while (end_position < n)
            {
                int substring_length = 0;
                foreach (string substring in acceptable_substrings)
                {
                    // Candidates are tried in array order and the first one that matches at the
                    // cursor wins.
                    if (s.Substring(end_position).StartsWith(substring))
                    {
                        substring_length = substring.Length;
                        break;
                    }
                }
                // A match of length zero counts as no match, so an empty candidate cannot keep the
                // loop from ending.
                if (substring_length <= 0)
                {
                    break;
                }
                else
                {
                    end_position += substring_length;
                }
            }
            return s.Substring(start_position, end_position - start_position);
        }
        /// <summary>
        /// The opposite scan: advances one character at a time until any candidate starts at the
        /// cursor. For example, on "12°30" with digit candidates from position 2 it returns "°" and
        /// sets end_position to 3.
        /// </summary>
        private string get_string_while_not(string s, string[] acceptable_substrings, int start_position, out int end_position)
        {
            end_position = start_position;
            int n = s.Length;
            while (end_position < n)
            {
                int substring_length = 0;
                foreach (string substring in acceptable_substrings)
                {
                    if (s.Substring(end_position).StartsWith(substring))
                    {
                        substring_length = substring.Length;
                        break;
                    }
                }
                if (substring_length != 0)
                {
                    break;
                }
                end_position += 1;
            }
            return s.Substring(start_position, end_position - start_position);
        }
        /// <summary>
        /// Parses text such as "-12° 30'" into arcseconds over the element range
        /// first_element..last_element. The text is split into up to three digit blocks with
        /// separators between them. The first separator picks the unit of the first block, and each
        /// later block takes the next unit. Traced: the blocks "12" and "30" with "°" and "'" give
        /// 12·3600 + 30·60 = 45000, negated to -45000.
        /// </summary>
        private bool TryParseAngle(string s, int first_element, int last_element, out double angle_arcseconds)
        {
            angle_arcseconds = 0;
            // Only ranges inside degrees (0–2) or inside hours (5–7) are accepted, matching the
            // keys of the two dictionaries.
            if (!((first_element >= 0 && last_element <= 2) || (first_element >= 5 && last_element <= 7)))
            {
                return false;
            }
            string decsep = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
            string[] digits_native = NumberFormatInfo.CurrentInfo.NativeDigits;
            // digits holds ASCII 0–9 at indexes 0–9 and the culture's native digits from index 10
            // on. The replacement loop further down relies on this layout.
            string[] digits = new string[digits_native.Length + "0123456789".Length];
            digits_native.CopyTo(digits, "0123456789".Length);
            digits[0] = "0";
            digits[1] = "1";
            digits[2] = "2";
            digits[3] = "3";
            digits[4] = "4";
            digits[5] = "5";
            digits[6] = "6";
            digits[7] = "7";
            digits[8] = "8";
            digits[9] = "9";
            // The decimal separator and "." lead the digit list, so a fraction such as "12.5"
            // stays inside one digit block.
            string[] all_digits = new string[digits.Length + 2];
            digits.CopyTo(all_digits, 2);
            all_digits[0] = decsep;
            all_digits[1] = ".";
            string positive = NumberFormatInfo.CurrentInfo.PositiveSign;
            string negative = NumberFormatInfo.CurrentInfo.NegativeSign;

            int cursor = 0;

            // Skips leading whitespace; only the cursor position is used.
            get_string_while(s, new string[] { " ", "\r", "\n", "\t" }, cursor, out cursor);
            // Reads a run of sign characters. Only a run equal to exactly one culture NegativeSign
            // makes the angle negative; "+" or no sign means positive.
            string sign = get_string_while(s, new string[] { positive, negative }, cursor, out cursor);
            bool is_negative = false;
            if (sign == negative)
            {
                is_negative = true;
            }
            get_string_while(s, new string[] { " ", "\r", "\n", "\t" }, cursor, out cursor);
            string[] digitblock = { "", "", "" };
            string[] unparsed = { "", "", "" };
            // Alternates digit runs and separator runs. For "12° 30'" the results are digitblock
            // {"12","30",""} and unparsed {"° ","'",""}; the last unparsed slot takes whatever
            // text is left.
            digitblock[0] = get_string_while(s, all_digits, cursor, out cursor);
            unparsed[0] = get_string_while_not(s, all_digits, cursor, out cursor);
            digitblock[1] = get_string_while(s, all_digits, cursor, out cursor);
            unparsed[1] = get_string_while_not(s, all_digits, cursor, out cursor);
            digitblock[2] = get_string_while(s, all_digits, cursor, out cursor);
            unparsed[2] = s.Substring(cursor);

            // A fraction is allowed only in the last block given: "12.5° 30'" is rejected, while
            // "12° 30.5'" passes.
            if (digitblock[0].Contains(decsep) || digitblock[0].Contains("."))
            {
                if (digitblock[1] != "")
                {
                    return false;
                }
            }
            if (digitblock[1].Contains(decsep) || digitblock[1].Contains("."))
            {
                if (digitblock[2] != "")
                {
                    return false;
                }
            }

            // Trims spaces around the separators, so "12 ° 30" compares its first separator as
            // "°".
            for (int k = 0; k < 3; k++)
            {
                unparsed[k] = unparsed[k].Trim(new char[] { ' ', '\t', '\r', '\n' });
            }

            //Check whether the number is incomplete
            int n_element = 3;
            // Counts the elements that were actually entered, from the end. "12°" gives 1 and "12°
            // 30'" gives 2; text without any digits fails.
            if (unparsed[2] == "" && digitblock[2] == "")
            {
                n_element = 2;
                if (unparsed[1] == "" && digitblock[1] == "")
                {
                    n_element = 1;
                    if (digitblock[0] == "")
                    {
                        return false;
                    }
                }
            }

            //Check whether separators are correct
            int sep_cursor = first_element;
            // Picks the first element, inside the range, whose separator set holds the first
            // separator. This lets the input start at a smaller unit: "30' 15\"" in range 0–2
            // gives sep_cursor 1. If nothing matches, sep_cursor ends at last_element+1 and the
            // next check fails.
            while (sep_cursor <= last_element)
            {
                if (angle_separators[sep_cursor].Contains(unparsed[0]))
                {
                    break;
                }
                sep_cursor += 1;
            }
            // The entered elements must fit in the units left: three blocks starting at arcminutes
            // in range 0–2 would need a fourth unit and are rejected.
            if (n_element > last_element - sep_cursor + 1)
            {
                return false;
            }

            // Each later separator must belong to the next unit in turn. For example, "12' 30°"
            // fails because "°" is not an arcsecond separator.
            for (int k = 1; k < n_element; k++)
            {
                if (!angle_separators[sep_cursor + k].Contains(unparsed[k]))
                {
                    return false;
                }
            }

            //Compute angle in seconds
            double angle = 0;
            // Converts each block to its unit's arcseconds and sums them. For hours, "12:30" gives
            // 12·54000 + 30·900 = 675000.
            for (int i = 0; i < n_element; i++)
            {
                double term;
                // Parse as number
                digitblock[i] = digitblock[i].Replace(".", decsep);
                // Maps native digit j (stored at index j+10) to ASCII digit j before parsing.
                for (int j = 0; j < 10; j++)
                {
                    digitblock[i] = digitblock[i].Replace(digits[j + 10], digits[j]);
                }
                // Parsing uses the current culture, which is why "." was replaced with the
                // culture's separator just above.
                if (!Double.TryParse(digitblock[i], out term))
                {
                    return false;
                }
                angle += term * angle_scale_seconds[i + sep_cursor];
            }
            // The sign is applied once, to the total, so "-12° 30'" means -(12°30'), not -12° plus
            // 30'.
            angle_arcseconds = angle * (is_negative ? -1 : 1);
            return true;
        }
        /// <summary>
        /// Same flow as TextBoxValidateNumber, for angles. min and max are in arcseconds because
        /// parse_property_parameters scaled them before SetAngleControl stored them.
        /// </summary>
        private bool TextBoxValidateAngle(bool commit, Object sender, EventArgs e)
        {
            TextBoxWithAngleParameters box = (TextBoxWithAngleParameters)sender;
            int first_element = box.first_element;
            int last_element = box.last_element;
            Double min = box.min;
            Double max = box.max;
            int row = tablepanel.GetRowFromControl(box);
            Label label = (Label)tablepanel.GetControlFromPosition(0, row);
            string name = label.Text;
            string s = box.Text;
            double n;
            if (!TryParseAngle(s, first_element, last_element, out n))
            {
                box.BackColor = Color.Salmon;
            }
            else
            {
                if (n < min || n > max)
                {
                    box.BackColor = Color.Salmon;
                }
                else
                {
                    box.BackColor = Color.Empty;
                    label.ForeColor = Color.SteelBlue;
                    if (commit)
                    {
                        // Converts back to the units the mount sent. With range 5–7, 675000"
                        // divided by 15 gives 45000 seconds of time; with range 0–0 it gives
                        // degrees.
                        SetPropertyNumberInDriver(name, n / angle_scale_seconds[last_element]);
                    }
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Checks the trimmed text against the box's length limits and allowed characters. For
        /// example, with limits 1–8 and only letters and digits allowed, "ab c" fails because of
        /// the space.
        /// </summary>
        private bool TextBoxValidateString(bool commit, Object sender, EventArgs e)
        {
            TextBoxWithStringParameters box = (TextBoxWithStringParameters)sender;
            int min_length = box.min_length;
            int max_length = box.max_length;
            bool trim = box.trim;
            string allowed_chars = box.allowed_chars;
            int row = tablepanel.GetRowFromControl(box);
            Label label = (Label)tablepanel.GetControlFromPosition(0, row);
            string name = label.Text;
            string s = box.Text;
            if (trim)
            {
                // Removes only spaces, tabs, CR and LF at both ends; inner spaces remain and are
                // checked like any other character.
                s = s.Trim(new char[] { ' ', '\r', '\n', '\t' });
            }
            // Each character must occur in allowed_chars, so an empty allowed_chars rejects every
            // non-empty string.
            if (s.Length < min_length || s.Length > max_length || s.Any(c => allowed_chars.IndexOf(c) == -1))
            {
                box.BackColor = Color.Salmon;
            }
            else
            {
                box.BackColor = Color.Empty;
                label.ForeColor = Color.SteelBlue;
                if (commit)
                {
                    // The trimmed text is sent, not the box text, and SetPropertyStringInDriver
                    // escapes it.
                    SetPropertyStringInDriver(name, s);
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Accepts an address only if IPAddress.TryParse succeeds and the address is IPv4. An IPv6
        /// address turns the box Salmon like unparsable text.
        /// </summary>
        private bool TextBoxValidateIP(bool commit, Object sender, EventArgs e)
        {
            TextBoxWithIPParameters box = (TextBoxWithIPParameters)sender;
            int row = tablepanel.GetRowFromControl(box);
            Label label = (Label)tablepanel.GetControlFromPosition(0, row);
            string name = label.Text;
            string s = box.Text.Trim(new char[] { ' ', '\r', '\n', '\t' });
            IPAddress address;
            if (!IPAddress.TryParse(s, out address))
            {
                box.BackColor = Color.Salmon;
                return false;
            }
            if (address.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
            {
                box.BackColor = Color.Salmon;
                return false;
            }
            box.BackColor = Color.Empty;
            label.ForeColor = Color.SteelBlue;
            if (commit)
            {
                // The trimmed text is sent as typed, not the normalised form of the parsed
                // address.
                SetPropertyIPorMaskInDriver(name, s);
            }
            return true;
        }
        /// <summary>
        /// Validates like TextBoxValidateIP, then also requires a mask made of contiguous leading
        /// one bits.
        /// </summary>
        private bool TextBoxValidateIPMask(bool commit, Object sender, EventArgs e)
        {
            TextBoxWithIPMaskParameters box = (TextBoxWithIPMaskParameters)sender;
            int row = tablepanel.GetRowFromControl(box);
            Label label = (Label)tablepanel.GetControlFromPosition(0, row);
            string name = label.Text;
            string s = box.Text.Trim(new char[] { ' ', '\r', '\n', '\t' });
            IPAddress address;
            if (!IPAddress.TryParse(s, out address))
            {
                box.BackColor = Color.Salmon;
                return false;
            }
            if (address.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
            {
                box.BackColor = Color.Salmon;
                return false;
            }
            byte[] element = address.GetAddressBytes();
            // An IPv4 address always yields 4 bytes, so this return does not set the Salmon
            // colour.
            if (element.Count() != 4)
            {
                return false;
            }
            uint tempmask = ((uint)element[0] << 24) + ((uint)element[1] << 16) + ((uint)element[2] << 8) + element[3];
            // Two's-complement negation. A contiguous mask turns into a single set bit:
            // -0xFFFFFF00 = 0x100.
            tempmask = 0u - tempmask;
            // Shifts away trailing zero bits until the lowest set bit reaches bit 0; at most 32
            // shifts are done.
            for (int j = 0; j < 32; j++)
            {
                if ((tempmask & 0x1u) == 0x1u)
                {
                    break;
                }
                tempmask >>= 1;
            }
            if (tempmask != 1u)
            {
                box.BackColor = Color.Salmon;
                return false;
            }
            box.BackColor = Color.Empty;
            label.ForeColor = Color.SteelBlue;
            if (commit)
            {
                SetPropertyIPorMaskInDriver(name, s);
            }
            return true;
        }
        #endregion
        #region Value to text conversion
        /// <summary>
        /// Fixed-point text with the invariant culture, for example 7.5 with 2 decimals gives
        /// "7.50". It is the inverse of the invariant parse in TextBoxValidateNumber.
        /// </summary>
        private string NumText(Double value, int decimals)
        {
            return value.ToString("F" + decimals.ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Formats arcseconds as element groups. For range 0–2 with 0 decimals, 3723 gives `1° 02'
        /// 03"`. With 1 decimal, 3723.5 gives s = 37235 and p = 36000; the loop writes 1, 02, 03,
        /// then "." and 5, giving `1° 02' 03.5"`. The decimal point is always ".", which
        /// TryParseAngle accepts alongside the culture separator.
        /// </summary>
        private string AngleText(Double value_arcseconds, int decimals, int first_element, int last_element, bool always_sign = false, int min_first_digits = 0)
        {
            // Number of separators that follow the first group: range 0–2 gives 2, and range 5–5
            // gives 0.
            int n_elements = last_element - first_element;
            // Converts to units of the last element, for example arcseconds for range 0–2 or
            // seconds of time for 5–7.
            Double v = value_arcseconds / angle_scale_seconds[last_element];
            bool is_negative = false;
            if (v < 0)
            {
                is_negative = true;
                v = -v;
            }
            // The cast truncates and does not round: 3723.56 with 1 decimal becomes 37235.
            long s = (long)(v * Math.Pow(10, decimals));
            // Place value of the first group in scaled units: 60² · 10 = 36000 for range 0–2 with
            // 1 decimal.
            long p = (long)(Math.Pow(60, n_elements) * Math.Pow(10, decimals));
            string result = "";
            if (is_negative)
            {
                // The sign comes from the current culture, while the digits are always formatted
                // as ASCII.
                result += NumberFormatInfo.CurrentInfo.NegativeSign;
            }
            else if (always_sign)
            {
                result += NumberFormatInfo.CurrentInfo.PositiveSign;
            }
            bool first_element_written = false;
            while (p > 0)
            {
                int digits;
                // The first group has at least one digit, or min_first_digits if that is larger.
                // Later groups are zero-padded to two digits, like 02.
                if (!first_element_written)
                {
                    digits = 1;
                    if (digits < min_first_digits)
                    {
                        digits = min_first_digits;
                    }
                    first_element_written = true;
                }
                else {
                    digits = 2;
                }
                // After the last element, the group written is the fraction, padded to `decimals`
                // digits.
                if (n_elements == -1)
                {
                    digits = decimals;
                }
                // Takes this group's value and keeps the remainder for the smaller groups.
                long u = s / p;
                s -= u * p;
                result += u.ToString("d" + digits.ToString(CultureInfo.InvariantCulture));
                if (n_elements > 0)
                {
                    // Writes the separator of the group just written, followed by a space, for
                    // example "° " after degrees.
                    result += angle_separators[(last_element - n_elements)][0]+" ";
                }
                else if (n_elements == 0)
                {
                    // At the last element a "." follows when decimals come next; otherwise the
                    // element's own symbol closes the text.
                    if (decimals > 0)
                    {
                        result += ".";
                    }
                    else
                    {
                        result += angle_separators[last_element][0];
                    }
                }
                else
                {
                    // After the fraction digits, the last element's symbol closes the text, as in
                    // the 5 of 03.5".
                    result += angle_separators[last_element][0];
                }
                // While elements remain, p steps down by 60. In the fraction stage p drops by
                // 10^decimals to 1 and the loop ends after that group.
                n_elements = n_elements - 1;
                if (n_elements >= 0)
                {
                    p /= 60;

                }
                else
                {
                    if (p == 1)
                    {
                        break;
                    }
                    p /= (long)Math.Pow(10, decimals);
                }
            }
            return result;
        }
        #endregion
        #region Table and properties handling
        /// <summary>
        /// Returns the row where a new property of the given category should be inserted. Headers
        /// are labels whose text is "--- &lt;category&gt; ---". If the category has no header yet,
        /// one is appended at the end and the row after it is returned.
        /// </summary>
        private int FindTableRowCategory(string category)
        {
            for (int i = 0; i < tablepanel.GetRowCount(); i++)
            {
                Control control = tablepanel.GetControlFromPosition(0, i);
                if (control != null)
                {
                    if (control.Text == "--- " + category + " ---")
                    {
                        for (int j = i + 1; j < tablepanel.GetRowCount(); j++)
                        {
                            Control control1 = tablepanel.GetControlFromPosition(0, j);
                            if (control1 != null)
                            {
                                // Any label starting with "--- " marks the next category. The row
                                // returned is one above that header, which keeps the insert
                                // position before the next section.
                                if (control1.Text.Substring(0, 4) == "--- ")
                                {
                                    return j - 1;
                                }
                            }
                        }
                        // When the category is the last one, the row count is returned, which
                        // appends the new row at the end.
                        return tablepanel.GetRowCount();
                    }
                }
            }
            // A header is a fixed-width, 400-pixel label on a ButtonFace background, so it stands
            // out from the auto-sized property labels.
            Label label = new Label();
            label.AutoSize = false;
            label.Width = 400;
            label.BackColor = SystemColors.ButtonFace;
            label.TextAlign = ContentAlignment.MiddleLeft;
            label.Anchor = AnchorStyles.Left;
            label.Text = "--- " + category + " ---";
            int row_index = tablepanel.GetRowCount();
            tablepanel.Controls.Add(label);
            tablepanel.SetControlRow(label, row_index);
            // The property row goes directly under the new header.
            return row_index + 1;
        }
        /// <summary>
        /// Linear search by the text in column 0. Property labels hold the property name, so this
        /// is how the code finds the row of a property; it returns -1 when there is none.
        /// </summary>
        private int FindTableRow(string name)
        {
            for (int i = 0; i < tablepanel.GetRowCount(); i++)
            {
                Control control = tablepanel.GetControlFromPosition(0, i);
                if (control != null) {
                    if (control.Text == name) {
                        return i;
                    } 
                }
            }
            return -1;
        }
        /// <summary>
        /// InsertRow shifts the later rows down only when the target row already exists. For a row
        /// at the end, SetControlRow grows the row list. C1 is assigned first, so it becomes column
        /// 0, where every lookup expects the label.
        /// </summary>
        private void InsertControlPairRow(TMPropertyPanel p, Control C1, Control C2, int row)
        {
            p.InsertRow(row);
            tablepanel.Controls.Add(C1);
            tablepanel.SetControlRow(C1, row);
            tablepanel.Controls.Add(C2);
            tablepanel.SetControlRow(C2, row);
        }
        /// <summary>
        /// Places the label and editor pair at the end of its category section, creating the header
        /// if needed.
        /// </summary>
        private void InsertControlPairCategory(TMPropertyPanel p, Control C1, Control C2, string category)
        {
            int row = FindTableRowCategory(category);
            InsertControlPairRow(p, C1, C2, row);
        }
        /// <summary>
        /// Maps property names, as the driver reports them, to category headings. Names missing
        /// here are grouped under "Other".
        /// </summary>
        private Dictionary<string, string> name_cat = new Dictionary<string, string> {{"Balance confirmation","Balance"},{"Balance at slew speed","Balance"},{"Balance speed","Balance"},{"Wireless connect at boot","Communication"},{"Dual tracking","Drive"},{"Sync refines","User interface"},{"Park position","Parking"},{"Boot park status","Parking"},{"Tracking speed","Drive"},{"Slew settle time (s)","Drive"},{"Dome settle time (s)","Dome"},{"Dome radius (m)","Dome"},{"Mount shoulders","Dome"},{"Mount Xm (m)","Dome"},{"Mount Ym (m)","Dome"},{"Mount Zm (m)","Dome"},{"Scope X0 (m)","Dome"},{"Scope Y0 (m)","Dome"},{"Tracking correction (%)","Drive"},{"Display at startup","User interface"},{"Dome connected on","Dome"},{"Backlash arcsec (az)","Drive"},{"Backlash arcsec (alt)","Drive"},{"Backlash arcsec (r.a.)","Drive"},{"Backlash arcsec (dec.)","Drive"},{"Stiction comp.","Drive"},{"Stiction comp. (az)","Drive"},{"Stiction comp. (alt)","Drive"},{"Dome update interval (s)","Dome"},{"Close dome when parking","Dome"},{"Open dome when unparking","Dome"},{"Custom tracking rate r.a.","Drive"},{"Custom tracking rate dec.","Drive"},{"Site latitude","Local data"},{"Site longitude","Local data"},{"Site elevation","Local data"},{"Timezone","Local data"},{"Daylight saving time","Local data"},{"Site name","Local data"},{"Site country","Local data"},{"Slew speed","Drive"},{"Flip Slew tolerance","Drive"},{"Flip Guide tolerance","Drive"},{"Horizon low limit","Drive"},{"Horizon high limit","Drive"},{"Alignment data","Drive"},{"Firmware version","Settings"},{"Limit movements at boot","Drive"},{"Emulation mode","Communication"},{"A-PEC","A-PEC"},{"Swap East-West on keypad","Drive"},{"Swap North-South on keypad","Drive"},{"Auto-swap North-South","Drive"},{"Correct autoguide speed","Drive"},{"Autoguide speed","Drive"},{"Tracking end warning","User interface"},{"Follow object","Drive"},{"Sync GPS at boot","Local data"},{"GPS-UTC difference (s)","Local data"},{"Air pressure auto","Local data - Refraction"},{"Air temperature","Local data - Refraction"},{"Air pressure","Local data - Refraction"},{"Refraction correction","Local data - Refraction"},{"Meridian side limit","Drive"},{"GPS port","Settings"},{"Display Brightness","User interface"},{"Display Contrast","User interface"},{"Keypad beep","User interface"},{"Asteroid filter","User interface"},{"Comet filter","User interface"},{"Asteroid filter lim. mag","User interface"},{"Comet filter lim. mag","User interface"},{"Time synchronized with GPS","Local data"},{"User object database","Binary data"},{"User location database","Binary data"},{"PEC correction data","A-PEC"}, {"Pre-heating", "Drive" }};

        //Property name -> property category
        private string name2category(string name)
        {
            // A missing key raises KeyNotFoundException, which the catch turns into "Other".
            try
            {
                return name_cat[name];
            }
            catch (Exception) {
                return "Other";
            }
        }
        /// <summary>
        /// Every Set*Control method follows this pattern. It reuses the row whose label equals the
        /// name, or creates a label and editor under the category. It then applies the mount's
        /// value with the change handler detached, re-attaches the handler, applies writability and
        /// resets the label to black.
        /// </summary>
        private void SetFlagControl(bool writable, string name, string category, bool value)
        {
            int row = FindTableRow(name);
            Label label;
            ComboBoxOnOff control;
            if (row >= 0)
            {
                label = (Label)tablepanel.GetControlFromPosition(0, row);
                control = (ComboBoxOnOff)tablepanel.GetControlFromPosition(1, row);
            }
            else
            {
                label = new Label();
                label.AutoSize = true;
                label.TextAlign = ContentAlignment.MiddleLeft;
                label.Anchor = AnchorStyles.Left;
                label.Text = name;
                control = new ComboBoxOnOff();
                control.Width = 200;
                InsertControlPairCategory(tablepanel, label, control, category);
            }
            // Removing before adding keeps exactly one subscription, even though this method runs
            // again for the same row on later refreshes.
            control.SelectionChangeCommitted -= EvComboBoxOnOffChangeFlag;
            control.On = value;
            control.SelectionChangeCommitted += EvComboBoxOnOffChangeFlag;
            control.Enabled = writable;
            // Black means the row matches the mount. The change handlers set SteelBlue until the
            // next refresh repaints it.
            label.ForeColor = Color.Black;
        }
        /// <summary>
        /// Rebuilds the item list on each call, so a changed list of choices from the mount
        /// replaces the old one.
        /// </summary>
        private void SetChoiceControl(bool writable, string name, string category, string[] choices, int selection)
        {
            int row = FindTableRow(name);
            Label label;
            ComboBoxChoice control;
            if (row >= 0)
            {
                label = (Label)tablepanel.GetControlFromPosition(0, row);
                control = (ComboBoxChoice)tablepanel.GetControlFromPosition(1, row);
            }
            else
            {
                label = new Label();
                label.AutoSize = true;
                label.TextAlign = ContentAlignment.MiddleLeft;
                label.Anchor = AnchorStyles.Left;
                label.Text = name;
                control = new ComboBoxChoice();
                control.DropDownStyle = ComboBoxStyle.DropDownList;
                control.Width = 200;
                InsertControlPairCategory(tablepanel, label, control, category);
            }
            control.SelectionChangeCommitted -= EventComboBoxChange;
            control.Items.Clear();
            foreach (string choice in choices)
            {
                control.Items.Add(choice);
            }
            // The index refers to the order of `choices`. The handler is still detached here, so
            // this does not queue a write.
            control.SelectedIndex = selection;
            control.SelectionChangeCommitted += EventComboBoxChange;
            control.Enabled = writable;
            label.ForeColor = Color.Black;
        }
        /// <summary>
        /// TextChanged fires for programmatic Text changes too. Detaching the handler keeps a
        /// refresh from the mount from being validated and queued as a user edit.
        /// </summary>
        private void SetNumberControl(bool writable, string name, string category, int decimals, double min, double max, double value)
        {
            int row = FindTableRow(name);
            Label label;
            TextBoxWithNumberParameters control;
            if (row >= 0)
            {
                label = (Label)tablepanel.GetControlFromPosition(0, row);
                control = (TextBoxWithNumberParameters)tablepanel.GetControlFromPosition(1, row);
            }
            else
            {
                label = new Label();
                label.AutoSize = true;
                label.TextAlign = ContentAlignment.MiddleLeft;
                label.Anchor = AnchorStyles.Left;
                label.Text = name;
                control = new TextBoxWithNumberParameters();
                control.Width = 200;
                control.AutoSize = false;
                InsertControlPairCategory(tablepanel, label, control, category);
            }
            control.TextChanged -= EventTextBoxChangeNumber;
            control.decimals = decimals;
            control.min = min;
            control.max = max;
            // Formats the value with the mount's decimal count and the invariant culture, so the
            // text parses back under the invariant rules in TextBoxValidateNumber.
            control.Text = NumText(value, decimals);
            // Clears a Salmon mark left by an earlier invalid edit.
            control.BackColor = Color.Empty;
            control.TextChanged += EventTextBoxChangeNumber;
            // Text editors use ReadOnly and combo boxes use Enabled. LoadConfiguration_Click
            // checks the same two properties to skip properties that cannot be written.
            control.ReadOnly = !writable;
            label.ForeColor = Color.Black;
        }
        /// <summary>
        /// value, min and max arrive in arcseconds, already scaled by parse_property_parameters,
        /// and are stored unchanged for TextBoxValidateAngle.
        /// </summary>
        private void SetAngleControl(bool writable, string name, string category, int decimals, int first_element, int last_element, double min, double max, double value)
        {
            int row = FindTableRow(name);
            Label label;
            TextBoxWithAngleParameters control;
            if (row >= 0)
            {
                label = (Label)tablepanel.GetControlFromPosition(0, row);
                control = (TextBoxWithAngleParameters)tablepanel.GetControlFromPosition(1, row);
            }
            else
            {
                label = new Label();
                label.AutoSize = true;
                label.TextAlign = ContentAlignment.MiddleLeft;
                label.Anchor = AnchorStyles.Left;
                label.Text = name;
                control = new TextBoxWithAngleParameters();
                control.Width = 200;
                control.AutoSize = false;
                InsertControlPairCategory(tablepanel, label, control, category);
            }
            control.TextChanged -= EventTextBoxChangeAngle;
            control.decimals = decimals;
            control.first_element = first_element;
            control.last_element = last_element;
            control.min = min;
            control.max = max;
            // Displays the angle split into its elements, for example `12° 30' 00"` for 45000 over
            // range 0–2.
            control.Text = AngleText(value, decimals, first_element, last_element);
            control.BackColor = Color.Empty;
            control.TextChanged += EventTextBoxChangeAngle;
            control.ReadOnly = !writable;
            label.ForeColor = Color.Black;
        }
        /// <summary>
        /// trim is forced to true here, so surrounding whitespace is never checked or sent.
        /// </summary>
        private void SetStringControl(bool writable, string name, string category, int min_length, int max_length, string allowed_chars, string value)
        {
            int row = FindTableRow(name);
            Label label;
            TextBoxWithStringParameters control;
            if (row >= 0)
            {
                label = (Label)tablepanel.GetControlFromPosition(0, row);
                control = (TextBoxWithStringParameters)tablepanel.GetControlFromPosition(1, row);
            }
            else
            {
                label = new Label();
                label.AutoSize = true;
                label.TextAlign = ContentAlignment.MiddleLeft;
                label.Anchor = AnchorStyles.Left;
                label.Text = name;
                control = new TextBoxWithStringParameters();
                control.Width = 200;
                control.AutoSize = false;
                InsertControlPairCategory(tablepanel, label, control, category);
            }
            control.TextChanged -= EventTextBoxChangeString;
            control.min_length = min_length;
            control.max_length = max_length;
            control.trim = true;
            control.allowed_chars = allowed_chars;
            control.Text = value;
            control.BackColor = Color.Empty;
            control.TextChanged += EventTextBoxChangeString;
            control.ReadOnly = !writable;
            label.ForeColor = Color.Black;
        }
        /// <summary>
        /// Attaches EventDelayedForCommit, so IP edits are queued unchecked and validated only when
        /// they are committed.
        /// </summary>
        private void SetIPControl(bool writable, string name, string category, string value)
        {
            int row = FindTableRow(name);
            Label label;
            TextBoxWithIPParameters control;
            if (row >= 0)
            {
                label = (Label)tablepanel.GetControlFromPosition(0, row);
                control = (TextBoxWithIPParameters)tablepanel.GetControlFromPosition(1, row);
            }
            else
            {
                label = new Label();
                label.AutoSize = true;
                label.TextAlign = ContentAlignment.MiddleLeft;
                label.Anchor = AnchorStyles.Left;
                label.Text = name;
                control = new TextBoxWithIPParameters();
                control.Width = 200;
                control.AutoSize = false;
                InsertControlPairCategory(tablepanel, label, control, category);
            }
            control.TextChanged -= EventDelayedForCommit;
            control.Text = value;
            control.BackColor = Color.Empty;
            control.TextChanged += EventDelayedForCommit;
            control.ReadOnly = !writable;
            label.ForeColor = Color.Black;
        }
        /// <summary>
        /// Same as SetIPControl; the mask rules apply only at commit time in TextBoxValidateIPMask.
        /// </summary>
        private void SetIPMaskControl(bool writable, string name, string category, string value)
        {
            int row = FindTableRow(name);
            Label label;
            TextBoxWithIPMaskParameters control;
            if (row >= 0)
            {
                label = (Label)tablepanel.GetControlFromPosition(0, row);
                control = (TextBoxWithIPMaskParameters)tablepanel.GetControlFromPosition(1, row);
            }
            else
            {
                label = new Label();
                label.AutoSize = true;
                label.TextAlign = ContentAlignment.MiddleLeft;
                label.Anchor = AnchorStyles.Left;
                label.Text = name;
                control = new TextBoxWithIPMaskParameters();
                control.Width = 200;
                control.AutoSize = false;
                InsertControlPairCategory(tablepanel, label, control, category);
            }
            control.TextChanged -= EventDelayedForCommit;
            control.Text = value;
            control.BackColor = Color.Empty;
            control.TextChanged += EventDelayedForCommit;
            control.ReadOnly = !writable;
            label.ForeColor = Color.Black;
        }
        /// <summary>
        /// Binary properties get backup and restore buttons instead of a value editor. The click
        /// handlers find the property through the panel's row.
        /// </summary>
        private void SetBinaryControl(bool writable, string name, string category, string typeidentifier)
        {
            int row = FindTableRow(name);
            Label label;
            PanelWithBinaryData control;
            if (row >= 0)
            {
                label = (Label)tablepanel.GetControlFromPosition(0, row);
                control = (PanelWithBinaryData)tablepanel.GetControlFromPosition(1, row);
            }
            else
            {
                label = new Label();
                label.AutoSize = true;
                label.TextAlign = ContentAlignment.MiddleLeft;
                label.Anchor = AnchorStyles.Left;
                label.Text = name;
                control = new PanelWithBinaryData();
                control.Width = 200;
                InsertControlPairCategory(tablepanel, label, control, category);
            }
            control.save.Click -= EventSaveBinaryData;
            control.load.Click -= EventLoadBinaryData;
            control.typeidentifier = typeidentifier;
            control.isreadonly = !writable;
            // Hides the restore button when the property is read-only and copies typeidentifier
            // into the info label.
            control.AdjustView();
            control.save.Click += EventSaveBinaryData;
            control.load.Click += EventLoadBinaryData;
            label.ForeColor = Color.Black;
        }
        #endregion
        #region Mount communication protocol: parse, unparse, strings with escape sequences.
        private bool is_hex_digit(char c)
        {
            return ((c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F'));
        }

        /// <summary>
        /// Returns 0 for characters that are not hex digits; unescape_comm_string checks with
        /// is_hex_digit first.
        /// </summary>
        private int get_hex_digit(char c)
        {
            if (c >= '0' && c <= '9') return (c - '0');
            if (c >= 'A' && c <= 'F') return (c - 'A' + 10);
            if (c >= 'a' && c <= 'f') return (c - 'a' + 10);
            return 0;
        }
        /// <summary>
        /// "$" becomes "$$". Control characters, characters from 127 up, '#' and ',' become "$"
        /// plus two lowercase hex digits: ',' gives "$2c", '#' gives "$23" and '\n' gives "$0a".
        /// Other characters pass unchanged.
        /// </summary>
        private string escape_comm_string(string s)
        {
            string res = "";
            foreach (char c in s)
            {
                if (c == '$')
                {
                    res += "$" + "$";
                }
                else if (c <= 31 || c >= 127 || c == '#' || c == ',')
                {
                    res += "$" + ((int)c).ToString("x2", CultureInfo.InvariantCulture);
                }
                else
                {
                    res += c;
                }
            }
            return res;
        }
        /// <summary>
        /// Reverses escape_comm_string: "a$2cb" gives "a,b" and "$$" gives "$". A lone trailing "$"
        /// or a non-hex digit after "$" ends decoding and returns the text decoded so far with
        /// valid_unescape false.
        /// </summary>
        private string unescape_comm_string(string s, out bool valid_unescape)
        {
            valid_unescape = true;
            string res = "";
            int n = s.Length;
            for (int i = 0; i < n; i++)
            {
                if (s[i] == '$')
                {
                    i++;
                    if (i >= n)
                    {
                        valid_unescape = false;
                        return res;
                    }
                    if (s[i] == '$')
                    {
                        res += '$';
                    }
                    else
                    {
                        if (!is_hex_digit(s[i]))
                        {
                            valid_unescape = false;
                            return res;
                        }
                        int h1 = get_hex_digit(s[i]);
                        i++;
                        if (i >= n)
                        {
                            valid_unescape = false;
                            return res;
                        }
                        if (!is_hex_digit(s[i]))
                        {
                            valid_unescape = false;
                            return res;
                        }
                        int h0 = get_hex_digit(s[i]);
                        // The first hex digit is the high nibble, so "$2c" gives 2·16 + 12 = 44,
                        // which is ','.
                        res += (char)(h0 + 16 * h1);
                    }
                }
                else
                {
                    // A raw character that should have been escaped marks the result invalid, but
                    // decoding continues and the character is kept.
                    if (s[i] <= 31 || s[i] >= 127 || s[i] == '#' || s[i] == ',')
                    {
                        valid_unescape = false;
                    }
                    res += s[i];
                }
            }
            return res;
        }
        /// <summary>
        /// Strips one trailing '#': "2abc#" gives "2abc" with removed true, while an empty string
        /// or text without '#' comes back unchanged with removed false.
        /// </summary>
        private string remove_terminator_comm_string(string s, out bool removed)
        {
            if (s.Length < 1)
            {
                removed = false;
                return s;
            }
            if (s[s.Length - 1] == '#')
            {
                removed = true;
                return s.Substring(0, s.Length - 1);
            }
            removed = false;
            return s;
        }
        #endregion Mount communication protocol: parse, unparse, strings with escape sequences.
        #endregion Command setting
        #region ASCOM bridging
        /// <summary>
        /// Set from ReadProperties on each refresh and cleared on connect and disconnect. Backup
        /// and restore refuse to run until it is true.
        /// </summary>
        private bool status_all_returned = false;
        private void AddMessage(string mess)
        {
            myForm2.AddMessage(mess);
        }
        #region UI events
        /// <summary>
        /// Connects only when not already connected. ResetProperties follows the connection so the
        /// next Timer1_Tick reads the properties afresh.
        /// </summary>
        private void Connect_Click(Object sender, EventArgs e)
        {
            try
            {
                if (scope.Connected == false)
                {
                    this.status_all_returned = false;
                    scope.Connected = true;
                    this.tenmicron_interface.ResetProperties();
                }
            }
            catch (ASCOM.DriverException ee)
            {
                string s = ee.Message;
                AddMessage(s);
            }
            catch (System.Exception ee)
            {
                AddMessage("System exception: " + ee.Message);
            }
            // Runs even after a failure, so the menus and the status text always reflect the real
            // connection state.
            UpdateUI();
        }
        private void UpdateUI()
        {
            try
            {
                bool is_connected = scope.Connected;
                connectToolStripMenuItem.Enabled = !is_connected;
                disconnectToolStripMenuItem.Enabled = is_connected;
                // The LAN and WLAN items need both a connection and a positive answer from the
                // driver.
                configureLANToolStripMenuItem.Enabled = (is_connected && HasConfigNet());
                configureWLANToolStripMenuItem.Enabled = (is_connected && HasConfigNetW());

                string status_string;
                if (scope.Connected)
                {
                    // Builds the status text from the mount name, the version and the port
                    // reported by tenmicron_interface.
                    status_string = "Connected: " + this.tenmicron_interface.GetConnectedMountName() + " version " + this.tenmicron_interface.GetConnectedVersion() + " on " + this.tenmicron_interface.GetConnectedPortName();
                }
                else
                {
                    status_string = "Disconnected";
                }
                toolStripStatusLabel1.Text = status_string;
            }
            catch (ASCOM.DriverException e)
            {
                AddMessage(e.Message);
            }
        }
        /// <summary>
        /// Clears status_all_returned first. The next Timer1_Tick sees the disconnected driver and
        /// empties the table.
        /// </summary>
        private void Disconnect_Click(Object sender, EventArgs e)
        {
            try
            {
                this.status_all_returned = false;
                scope.Connected = false;
            }
            catch (ASCOM.DriverException ee)
            {
                AddMessage("System exception: " + ee.Message);
            }
            UpdateUI();
        }
        /// <summary>
        /// Main refresh, every 2000 ms. While disconnected it clears the table and pending writes.
        /// While connected it drains the driver's property list into the table and updates the
        /// "reading properties..." status.
        /// </summary>
        private void Timer1_Tick(Object sender, EventArgs e)
        {
            if ((this.scope == null) || (scope.Connected == false))
            {
                remove_all_properties();
                return;
            }
            try
            {
                bool exists_properties = this.tenmicron_interface.HasProperties();
                if (exists_properties)
                {
                    // ReadProperties reports whether all properties have arrived, which gates
                    // backup and restore.
                    this.status_all_returned = this.tenmicron_interface.ReadProperties();
                    // Layout is suspended while many rows may be added or updated, so the panel
                    // lays itself out once, at ResumeLayout.
                    tablepanel.SuspendLayout();
                    try
                    {
                        string name;
                        do
                        {
                            // Properties are pulled one at a time until an empty name ends the
                            // list.
                            var parameters = this.tenmicron_interface.GetNextProperty(out name);
                            if (name != "")
                            {
                                parse_property_parameters(name, parameters);
                            }
                        }
                        while (name != "");
                    }
                    catch (InvalidExpressionException)
                    {
                        // skip malformed property
                    }
                    // Layout is resumed after the catch, so a malformed property still lets the
                    // rows added before it be laid out. Because the catch sits outside the
                    // do-loop, such a property also ends this tick's pass.
                    tablepanel.ResumeLayout();
                    // The second status label shows the progress text until every property has
                    // been read.
                    if (this.status_all_returned)
                    {
                        toolStripStatusLabel2.Text = "";
                    }
                    else
                    {
                        toolStripStatusLabel2.Text = "reading properties...";
                    }
                }
            }
            catch (ASCOM.DriverException ee)
            {
                AddMessage(ee.Message);
            }
            UpdateUI();
        }
        #endregion UI events
        #region Read/write properties to table
        static void RemoveRow(TMPropertyPanel panel, int rowIndex)
        {
            panel.RemoveRow(rowIndex);
        }
        /// <summary>
        /// Removes a property's row when one exists. A name without a row is ignored.
        /// </summary>
        private void remove_property_from_table(string property_name)
        {
            int row = FindTableRow(property_name);
            if (row >= 0)
            {
                RemoveRow(this.tablepanel, row);
            }
        }
        /// <summary>
        /// Removing row 0 repeatedly empties the table, headers included, since each removal shifts
        /// the rows up.
        /// </summary>
        private void remove_all_properties()
        {
            tablepanel.SuspendLayout();
            while (tablepanel.GetRowCount() > 0)
            {
                this.tablepanel.RemoveRow(0);
            }
            // A pending write would look for its row after the row is gone.
            commit_times.Clear();
            tablepanel.ResumeLayout();
        }

        /// <summary>
        /// The driver sends a property as a string array: [0] type code, [1] "W" when writable, [2]
        /// value, then type-specific fields. Unknown codes or arrays that are too short change
        /// nothing. A FormatException from a bad number is not caught here.
        /// </summary>
        private void parse_property_parameters(string property_name, string[] parameters)
        {
            if (parameters.Length >= 3)
            {
                // Any access marker other than "W" gives a read-only or disabled editor.
                bool writable = (parameters[1] == "W");
                if (parameters[0] == "1")
                {
                    // boolean flag
                    bool value = (parameters[2] == "1");
                    SetFlagControl(writable, property_name, name2category(property_name), value);
                    return;
                }
                else if ((parameters[0] == "2") && (parameters.Length >= 4))
                {
                    // choice
                    int selection = int.Parse(parameters[2], CultureInfo.InvariantCulture);
                    int nchoices = int.Parse(parameters[3], CultureInfo.InvariantCulture);
                    if (nchoices != parameters.Count() - 4)
                    {
                        throw new InvalidExpressionException();
                    }
                    var choices = new string[nchoices];
                    Array.Copy(parameters, 4, choices, 0, nchoices);
                    SetChoiceControl(writable, property_name, name2category(property_name), choices, selection);
                    return;
                }
                else if ((parameters[0] == "3") && (parameters.Length >= 6))
                {
                    // number
                    double value = double.Parse(parameters[2], CultureInfo.InvariantCulture);
                    // The decimal count is parsed as a double and truncated, so "2.0" is accepted
                    // as 2.
                    int decimals = (int)double.Parse(parameters[3], CultureInfo.InvariantCulture);
                    double minValue = double.Parse(parameters[4], CultureInfo.InvariantCulture);
                    double maxValue = double.Parse(parameters[5], CultureInfo.InvariantCulture);
                    SetNumberControl(writable, property_name, name2category(property_name), decimals, minValue, maxValue, value);
                    return;
                }
                else if ((parameters[0] == "4") && (parameters.Length >= 8))
                {
                    //Angle
                    double value = double.Parse(parameters[2], CultureInfo.InvariantCulture);
                    int decimals = (int)double.Parse(parameters[3], CultureInfo.InvariantCulture);
                    int first_element = int.Parse(parameters[4], CultureInfo.InvariantCulture);
                    int last_element = int.Parse(parameters[5], CultureInfo.InvariantCulture);
                    double minValue = double.Parse(parameters[6], CultureInfo.InvariantCulture);
                    double maxValue = double.Parse(parameters[7], CultureInfo.InvariantCulture);
                    // Mount values are in units of the last element and are scaled to arcseconds.
                    // For example, 12.5 with last element 0 (degrees) becomes 45000, and the
                    // commit divides by 3600 again.
                    value *= angle_scale_seconds[last_element];
                    minValue *= angle_scale_seconds[last_element];
                    maxValue *= angle_scale_seconds[last_element];
                    SetAngleControl(writable, property_name, name2category(property_name), decimals, first_element, last_element, minValue, maxValue, value);
                    return;
                }
                else if ((parameters[0] == "5") && (parameters.Length >= 6))
                {
                    //String
                    bool valid_unescape;
                    // Both the value and the allowed-character list arrive escaped. An invalid
                    // escape skips the property without raising an error.
                    string value = unescape_comm_string(parameters[2], out valid_unescape);
                    if (!valid_unescape)
                    {
                        return;
                    }
                    int minlength = int.Parse(parameters[3], CultureInfo.InvariantCulture);
                    int maxlength = int.Parse(parameters[4], CultureInfo.InvariantCulture);
                    string allowed_chars = unescape_comm_string(parameters[5], out valid_unescape);
                    if (!valid_unescape)
                    {
                        return;
                    }
                    SetStringControl(writable, property_name, name2category(property_name), minlength, maxlength, allowed_chars, value);
                    return;
                }
                else if ((parameters[0] == "6") && (parameters.Length >= 3))
                {
                    //Offer control to save/load binary data
                    string typeidentifier = parameters[2];
                    // Only the type identifier is passed; the blob itself is fetched from the
                    // driver when the user backs it up.
                    SetBinaryControl(writable, property_name, name2category(property_name), typeidentifier);
                    return;
                }
                else if ((parameters[0] == "7") && (parameters.Length >= 3))
                {
                    //IP address
                    string value = parameters[2];
                    SetIPControl(writable, property_name, name2category(property_name), value);
                    return;
                }
                else if ((parameters[0] == "8") && (parameters.Length >= 3))
                {
                    //IP mask
                    string value = parameters[2];
                    SetIPMaskControl(writable, property_name, name2category(property_name), value);
                    return;
                }
            }
        }
        #endregion Read/write properties to table

        #region Driver
        /// <summary>
        /// The driver's setup dialog opens only while disconnected; clicking while connected does
        /// nothing.
        /// </summary>
        private void SetupDriver_Click(Object sender, EventArgs e)
        {
            try
            {
                if (scope.Connected == false)
                {
                    scope.SetupDialog();
                }
            }
            catch (ASCOM.DriverException ex)
            {
                AddMessage(ex.Message);
            }
            UpdateUI();
        }
        #endregion Driver

        #region Dataformat
        //Checksum of configuration file
        private string GetEncodedHash(byte[] data)
        {
            // Returns the first 22 characters of the Base64 form of an MD5 digest. The 16-byte
            // digest encodes to 24 characters, the last two being "=" padding, so 22 characters
            // keep the whole hash.
            System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            byte[] hash = md5.ComputeHash(data);
            string encoded = System.Convert.ToBase64String(hash, 0, hash.Length);
            while (encoded.Length < 22)
            {
                encoded += "0";
            }
            return encoded.Substring(0, 22);
        }
        /// <summary>
        /// Hashes the lines in order as raw UTF-16 code units, two bytes per char in memory order,
        /// with no separator between the strings.
        /// </summary>
        private string GetEncodedHashForStringList(List<string> s)
        {
            List<byte> l = new List<byte>();
            foreach (string x in s)
            {
                byte[] buffer = new byte[x.Length * sizeof(char)];
                System.Buffer.BlockCopy(x.ToCharArray(), 0, buffer, 0, buffer.Length);
                l.AddRange(buffer);
            }
            return GetEncodedHash(l.ToArray());
        }
        /// <summary>
        /// Turns a table row into one configuration line "&lt;type&gt;,&lt;name&gt;,&lt;value&gt;",
        /// using the type codes of parse_property_parameters. For example, an On/Off editor that is
        /// on gives "1,&lt;name&gt;,1". A row whose column 0 is not a label, or whose editor is of
        /// no known type, gives "".
        /// </summary>
        private string ControlPairToString(Control c1, Control c2)
        {
            string symbol = "";
            string name = "";
            string value = "";
            // Category header rows have no column 1, so c2 is null, symbol stays empty and the row
            // is skipped.
            Label l1 = c1 as Label;
            if (l1 != null)
            {
                name = l1.Text;
                ComboBoxOnOff c2onoff = c2 as ComboBoxOnOff;
                if (c2onoff != null)
                {
                    symbol = "1";
                    value = c2onoff.On ? "1" : "0";
                }
                ComboBoxChoice c2choice = c2 as ComboBoxChoice;
                if (c2choice != null)
                {
                    symbol = "2";
                    // Choices store their display text, escaped, so a comma inside the text cannot
                    // split the line. Restoring matches this text against the items.
                    value = escape_comm_string(c2choice.Text);
                }
                TextBoxWithNumberParameters c2tbnumber = c2 as TextBoxWithNumberParameters;
                if (c2tbnumber != null)
                {
                    symbol = "3";
                    value = escape_comm_string(c2tbnumber.Text);
                }
                TextBoxWithAngleParameters c2tbangle = c2 as TextBoxWithAngleParameters;
                if (c2tbangle != null)
                {
                    symbol = "4";
                    value = escape_comm_string(c2tbangle.Text);
                }
                TextBoxWithStringParameters c2tbstring = c2 as TextBoxWithStringParameters;
                if (c2tbstring != null)
                {
                    symbol = "5";
                    value = escape_comm_string(c2tbstring.Text);
                }
                PanelWithBinaryData c2panelbd = c2 as PanelWithBinaryData;
                if (c2panelbd != null)
                {
                    symbol = "6";
                    byte[] blob;
                    // Binary data is read from the mount at the moment of saving. A failed read
                    // drops only this row.
                    bool status = tenmicron_interface.GetBinaryProperty(name, out blob);
                    if (!status)
                    {
                        return "";
                    }
                    // The value is the 22-character hash followed by the Base64 data; restoring
                    // splits the two at character 22.
                    value = GetEncodedHash(blob);
                    value += System.Convert.ToBase64String(blob);
                }
                TextBoxWithIPParameters c2tbip = c2 as TextBoxWithIPParameters;
                if (c2tbip != null)
                {
                    symbol = "7";
                    // IP and mask text is written unescaped, since valid addresses contain no ','
                    // or '$'.
                    value = c2tbip.Text;
                }
                TextBoxWithIPMaskParameters c2tbipmask = c2 as TextBoxWithIPMaskParameters;
                if (c2tbipmask != null)
                {
                    symbol = "8";
                    value = c2tbipmask.Text;
                }
            }
            if (name != "" && symbol != "")
            {
                return symbol + "," + name + "," + value;
            }
            else
            {
                return "";
            }
        }
        #endregion Dataformat

        #region Configuration menu
        /// <summary>
        /// Saves every row of the table to a .configuration file. The format is a
        /// &amp;&amp;START&amp;&amp; line, one line per property, an &amp;&amp;END&amp;&amp; line
        /// and a final checksum over the property lines.
        /// </summary>
        private void SaveConfiguration_Click(Object sender, EventArgs e)
        {
            if (!scope.Connected)
            {
                MessageBox.Show("Mount not connected");
                return;
            }
            // Refuses to save while properties are still arriving, so the file cannot miss rows
            // that are not shown yet.
            if (!this.status_all_returned)
            {
                MessageBox.Show("Still reading configuration");
                return;
            }
            saveFilePropertiesDialog1.DefaultExt = ".configuration";
            saveFilePropertiesDialog1.FileName = "";
            saveFilePropertiesDialog1.Filter = ".configuration file|*.configuration";
            if (saveFilePropertiesDialog1.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            FileStream fstream;
            try
            {
                fstream = new FileStream(saveFilePropertiesDialog1.FileName, FileMode.Create);
            }
            catch (Exception)
            {
                MessageBox.Show("Error writing file");
                return;
            }
            StreamWriter wstream;
            try
            {
                wstream = new StreamWriter(fstream);
            }
            catch (Exception)
            {
                fstream.Close();
                MessageBox.Show("Error writing file");
                return;
            }
            try
            {
                wstream.Write("&&START&&\n");
                int n = this.tablepanel.GetRowCount();
                List<string> l = new List<string>();
                for (int i = 0; i < n; i++)
                {
                    Control c1 = this.tablepanel.GetControlFromPosition(0, i);
                    Control c2 = this.tablepanel.GetControlFromPosition(1, i);
                    string v = ControlPairToString(c1, c2);
                    if (v != "")
                    {
                        l.Add(v);
                        // Each line ends in "\n", but the checksum covers only the line texts,
                        // which is the form in which ReadLine returns them when the file is
                        // restored.
                        wstream.Write(v + "\n");
                    }
                }
                wstream.Write("&&END&&\n");
                // The checksum is the last line and has no newline after it.
                wstream.Write(GetEncodedHashForStringList(l));
                wstream.Close();
            }
            catch (Exception)
            {
                MessageBox.Show("Error writing file");
            }
            finally
            {
                wstream.Close();
            }
        }

        #endregion

        /// <summary>
        /// Reads and verifies a .configuration file, then applies each line to the row with the
        /// same name. Rows that cannot be written are skipped, and changed values go to the mount
        /// through the same handlers as user edits.
        /// </summary>
        private void LoadConfiguration_Click(Object sender, EventArgs e)
        {
            if (!scope.Connected)
            {
                MessageBox.Show("Mount not connected");
                return;
            }
            if (!this.status_all_returned)
            {
                MessageBox.Show("Still reading configuration");
                return;
            }
            openFilePropertiesDialog1.DefaultExt = ".configuration";
            openFilePropertiesDialog1.FileName = "";
            openFilePropertiesDialog1.Filter = ".configuration file|*.configuration";
            if (openFilePropertiesDialog1.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            List<string> alllines = new List<string>();
            try
            {
                FileStream fstream = new FileStream(openFilePropertiesDialog1.FileName, FileMode.Open);

                if (fstream == null)
                {
                    MessageBox.Show("Error opening file");
                    return;
                }
                using (StreamReader stream = new StreamReader(fstream))
                {
                    // The first line must be exactly "&&START&&".
                    if (stream.ReadLine() != "&&START&&")
                    {
                        MessageBox.Show("File has invalid format");
                        return;
                    }
                    bool lines_read = false;
                    do
                    {
                        string line = stream.ReadLine();
                        if (line == null)
                        {
                            break;
                        }
                        if (line == "&&END&&")
                        {
                            // A missing checksum line makes ReadLine return null; the exception
                            // lands in the catch below and is reported as a read error.
                            string sum = stream.ReadLine();
                            string checksum = GetEncodedHashForStringList(alllines);
                            // Compares only the first 22 characters, the length GetEncodedHash
                            // produces.
                            if (sum.Length >= 22 && checksum.Length >= 22 && sum.Substring(0, 22) == checksum.Substring(0, 22))
                            {
                                lines_read = true;
                                break;
                            }
                            else
                            {
                                // A mismatch leaves lines_read false, which is reported as an
                                // invalid checksum.
                                break;
                            }
                        }
                        else
                        {
                            alllines.Add(line);
                        }
                    }
                    while (true);
                    stream.Close();
                    if (!lines_read)
                    {
                        MessageBox.Show("File has invalid checksum");
                        return;
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Error reading file");
                return;
            }
            foreach (string otherline in alllines)
            {
                string[] tokens = otherline.Split(new char[] { ',' });
                // Lines must split into exactly three fields, which escaping guarantees for choice
                // and string values.
                if (tokens.Count() == 3)
                {
                    string symbol = tokens[0];
                    string name = tokens[1];
                    string value = tokens[2];
                    // Properties that the mount has not listed, or whose row is missing, are
                    // skipped without a message.
                    int row = FindTableRow(name);
                    if (row < 0)
                    {
                        continue;
                    }
                    Control c1 = this.tablepanel.GetControlFromPosition(0, row);
                    Control c2 = this.tablepanel.GetControlFromPosition(1, row);
                    bool good_unescape;
                    // Unescaped once here. Flags (1) and binary data (6) use the raw value, and
                    // lines with symbols 7 and 8 match no branch below.
                    string new_value = unescape_comm_string(value, out good_unescape);
                    if (good_unescape)
                    {
                        if (symbol == "1")
                        {
                            ComboBoxOnOff c2onoff = c2 as ComboBoxOnOff;
                            if (c2onoff != null)
                            {
                                // A disabled combo box marks a read-only property, which is left
                                // unchanged.
                                if (c2onoff.Enabled)
                                {
                                    if (value == "1")
                                    {
                                        if (c2onoff.On == false)
                                        {
                                            c2onoff.On = true;
                                            // Setting On from code raises no
                                            // SelectionChangeCommitted, so the change handler is
                                            // called by hand to mark the row and queue the write.
                                            EvComboBoxOnOffChangeFlag(c2onoff, new System.EventArgs());
                                        }
                                    }
                                    else if (value == "0")
                                    {
                                        if (c2onoff.On == true)
                                        {
                                            c2onoff.On = false;
                                            EvComboBoxOnOffChangeFlag(c2onoff, new System.EventArgs());
                                        }
                                    }
                                }
                            }
                        }
                        else if (symbol == "2")
                        {
                            ComboBoxChoice c2choice = c2 as ComboBoxChoice;
                            if (c2choice != null)
                            {
                                if (c2choice.Enabled)
                                {
                                    // The choice is matched by its text, not by index, so a choice
                                    // that the mount no longer offers is ignored.
                                    int i = c2choice.Items.IndexOf(new_value);
                                    if (i >= 0)
                                    {
                                        if (c2choice.SelectedIndex != i)
                                        {
                                            c2choice.SelectedIndex = i;
                                            // A restored choice is written at once, without
                                            // waiting for the commit delay.
                                            EventComboBoxCommit(c2choice, new System.EventArgs());
                                        }
                                    }
                                }
                            }
                        }
                        else if (symbol == "3" || symbol == "4" || symbol == "5")
                        {
                            // Number, angle and string editors are all TextBoxes. Setting Text
                            // raises TextChanged, whose handler validates the value and queues it
                            // like a typed edit.
                            TextBox c2tb = c2 as TextBox;
                            if (c2tb != null)
                            {
                                if (!c2tb.ReadOnly)
                                {
                                    c2tb.Text = new_value;
                                }
                            }
                        }
                        else if (symbol == "6")
                        {
                            // The first 22 characters are the hash and the rest is the Base64
                            // blob. A mismatch stops the restore, and the lines after it are not
                            // applied.
                            byte[] blob = System.Convert.FromBase64String(value.Substring(22));
                            string blob_encoded_hash = GetEncodedHash(blob);
                            if (blob_encoded_hash != value.Substring(0, 22))
                            {
                                MessageBox.Show("Invalid checksum of binary data in saved file");
                                return;
                            }
                            // Binary data is sent immediately, not through the delayed queue.
                            bool status = tenmicron_interface.SetBinaryProperty(name, blob);
                            if (!status)
                            {
                                MessageBox.Show("Unable to set binary data");
                                return;
                            }
                        }
                    }
                }
            }

        }
        /// <summary>
        /// The designer sets no Interval for this timer, so it fires at the WinForms default of 100
        /// ms. That is how often due writes are sent.
        /// </summary>
        private void Timer100ms_Tick(Object sender, EventArgs e)
        {
            check_commit_objects();
        }

        #region Help menu
        /// <summary>
        /// Shown modally; the same about box instance is reused.
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBox.ShowDialog();
        }

        /// <summary>
        /// Shown modeless, so the table stays usable while the documentation is open.
        /// </summary>
        private void showDocumentationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            myForm3.Show();

        }
        #endregion

        #region Network menu
        /// <summary>
        /// Reads the wired network settings, lets the user edit them in myForm4 and sends them
        /// back. A success reply is exactly "1#".
        /// </summary>
        private void configureLANToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!HasConfigNet())
            {
                return;
            }
            string ip = scope.CommandString("GIP", false);
            // The reply is expected to be "ip,mask,gateway,flag"; any other field count skips the
            // dialog entirely.
            string[] tokens = ip.Split(new char[] { ',' });
            if (tokens.Count() == 4)
            {
                string ip_address = tokens[0];
                string mask = tokens[1];
                string gateway = tokens[2];
                bool DHCP = (tokens[3] == "D");
                // With "D" the DHCP radio is selected and the text boxes keep whatever they held
                // before.
                if (DHCP)
                {
                    myForm4.radioButton1.Checked = true;
                    myForm4.radioButton2.Checked = false;
                }
                else
                {
                    myForm4.radioButton1.Checked = false;
                    myForm4.radioButton2.Checked = true;
                    myForm4.textBox1.Text = ip_address;
                    myForm4.textBox2.Text = mask;
                    myForm4.textBox3.Text = gateway;
                }
                myForm4.ShowDialog();
                if (myForm4.DialogResult == DialogResult.OK)
                {
                    DHCP = myForm4.radioButton1.Checked;
                    if (DHCP)
                    {
                        ip = scope.CommandString("SIP1", false);
                    }
                    else
                    {
                        ip_address = myForm4.textBox1.Text;
                        mask = myForm4.textBox2.Text;
                        gateway = myForm4.textBox3.Text;
                        // Static settings are sent as "SIP0," followed by the three fields,
                        // exactly as typed, without escaping.
                        ip = scope.CommandString("SIP0," + ip_address + "," + mask + "," + gateway, false);
                    }
                    // Only the exact reply "1#" counts as success.
                    if (ip != "1#")
                    {
                        MessageBox.Show("Error configuring LAN");

                    }
                }
            }
        }
        private Boolean HasConfigNet()
        {
            return tenmicron_interface.HasLANConfig();
        }
        private Boolean HasConfigNetW()
        {
            return tenmicron_interface.HasWLANConfig();
        }
        /// <summary>
        /// myForm5 chooses between entering WLAN settings directly (myForm6) and picking from a
        /// network scan (myForm7). Both paths end in one SWRL command, and a reply other than "1#"
        /// shows an error.
        /// </summary>
        private void configureWLANToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!HasConfigNetW())
            {
                return;
            }
            myForm5.ShowDialog();
            if (myForm5.DialogResult != DialogResult.OK)
            {
                return;
            }
            bool good;
            // The current ESSID arrives escaped. If it does not unescape cleanly, it is treated as
            // empty.
            string essid = unescape_comm_string(scope.CommandString("GWID", false), out good);
            if (!good)
            {
                essid = "";
            }

            string from_mount = scope.CommandString("GIPW", false); //IP,MASK,GATEWAY,DHCP
            string[] tokens = from_mount.Split(new char[] { ',' });
            string ip = "", mask = "", gateway = "";
            bool DHCP = false;
            // If the reply does not have four fields, the address fields stay empty and DHCP stays
            // off.
            if (tokens.Count() == 4)
            {
                ip = tokens[0];
                mask = tokens[1];
                gateway = tokens[2];
                DHCP = (tokens[3] == "D");
            }

            if (myForm5.radioButton1.Checked)
            { //Use cached
                myForm6.textBox1.Text = essid;
                myForm6.textBox4.Text = ip;
                myForm6.textBox3.Text = mask;
                // The key field is cleared each time, so an earlier key is never filled in again.
                myForm6.textBox2.Text = "";
                myForm6.ShowDialog();
                if (myForm6.DialogResult != DialogResult.OK)
                {
                    return;
                }
                bool WEP = myForm6.radioButton1.Checked;
                string essid1 = myForm6.textBox1.Text;
                string key = myForm6.textBox2.Text;
                string ip1 = myForm6.textBox4.Text;
                string mask1 = myForm6.textBox3.Text;

                // The layout is SWRL1,essid,WEP|WPA,key,ip,mask. The ESSID and key are escaped;
                // the address and mask are sent as typed, and no gateway is sent.
                string network_configure_command = "SWRL1," + escape_comm_string(essid1) + "," + (WEP ? "WEP" : "WPA") + "," + escape_comm_string(key) + "," + ip1 + "," + mask1;
                from_mount = scope.CommandString(network_configure_command, false);
                if (from_mount != "1#")
                {
                    MessageBox.Show("Error configuring wireless LAN");
                    return;
                }
            }
            else
            { //Use data from scan
                from_mount = scope.CommandString("GWRSC", false); //Request scan of networks
                if (from_mount == "0#")
                {
                    return;
                }
                int trials;
                // Polls up to 10 times, one second apart. The sleeps run on the UI thread, so the
                // form does not respond during polling.
                for (trials = 0; trials < 10; trials++)
                {
                    from_mount = scope.CommandString("GWRAP2", false); //Get network
                    if (from_mount.Length == 0)
                    {
                        return;
                    }
                    if (from_mount == "0#")
                    {
                        return;
                    }
                    // A reply starting with "2" ends the polling. If ten polls pass without one,
                    // the last reply is still parsed below.
                    if (from_mount.Substring(0, 1) == "2")
                    {
                        break;
                    }
                    Thread.Sleep(1000);
                }
                if (from_mount == "0#")
                {
                    return;
                }
                bool removed;
                // A reply without the closing '#' ends the command.
                from_mount = remove_terminator_comm_string(from_mount, out removed);
                if (!removed)
                {
                    return;
                }
                // Drops the leading "2" and splits the rest into ESSID items.
                string[] tokens1 = from_mount.Substring(1).Split(new char[] { ',' });

                myForm7.comboESSID.Text = "";
                myForm7.comboESSID.Items.Clear();
                Dictionary<string, int> E2S = new Dictionary<string, int>() { };
                foreach (string item in tokens1)
                {
                    if (item.Length >= 2)
                    {
                        // Each item is a security code followed by the ESSID. For example,
                        // "2oHome,1Lab#" gives Home → -1 (open) and Lab → 1. Items shorter than
                        // two characters or with an unknown code are dropped, and a repeated ESSID
                        // keeps its last code.
                        char symbol = item[0];
                        string essid1 = item.Substring(1);
                        switch (symbol)
                        {
                            case 'o': E2S[essid1] = -1; break;
                            case 'w': E2S[essid1] = 0; break;
                            case '1': E2S[essid1] = 1; break;
                            case '2': E2S[essid1] = 2; break;
                        }
                    }
                }
                myForm7.ESSID_to_security_dic = E2S;
                foreach (KeyValuePair<string, int> entry in E2S)
                {
                    myForm7.comboESSID.Items.Add(entry.Key);
                }
                myForm7.comboESSID.Text = essid;
                try
                {
                    // Selects the security radio that matches the current ESSID. If the ESSID is
                    // not in the scan, the radios keep their previous state.
                    switch (E2S[essid])
                    {
                        case -1: myForm7.radioSecurityOpen.Checked = true; break;
                        case 0: myForm7.radioSecurityWEP.Checked = true; break;
                        case 1: myForm7.radioSecurityWPA.Checked = true; break;
                        case 2: myForm7.radioSecurityWPA.Checked = true; break;
                    }
                }
                catch (KeyNotFoundException)
                {
                }
                myForm7.radioDHCP.Checked = DHCP;
                myForm7.textIP.Text = ip;
                myForm7.textMASK.Text = mask;
                myForm7.textGW.Text = gateway;
                myForm7.ShowDialog();
                if (myForm7.DialogResult != DialogResult.OK)
                {
                    return;
                }
                // Any choice other than WEP, including open, is sent as "WPA".
                bool WEP = myForm7.radioSecurityWEP.Checked;
                string ESSID = myForm7.comboESSID.Text;
                string KEY = myForm7.textKEY.Text;
                DHCP = myForm7.radioDHCP.Checked;
                ip = myForm7.textIP.Text;
                mask = myForm7.textMASK.Text;
                gateway = myForm7.textGW.Text;

                // The layout is SWRL0,essid,WEP|WPA,key, followed by either "DHCP" or
                // ip,mask,gateway unescaped.
                string network_configure_command = "SWRL0," + escape_comm_string(ESSID) + "," + (WEP ? "WEP" : "WPA") + "," + escape_comm_string(KEY) + ",";
                if (DHCP)
                {
                    network_configure_command += "DHCP";
                }
                else
                {
                    network_configure_command += ip + "," + mask + "," + gateway;
                }
                from_mount = scope.CommandString(network_configure_command, false);
                if (from_mount != "1#")
                {
                    MessageBox.Show("Error configuring wireless LAN");
                    return;
                }
            }
        }
        #endregion
        #endregion

    }
}
