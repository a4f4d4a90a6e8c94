using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace _renrotia
{
    partial class MainForm 
    {
       
        private IContainer components = null;
        private Timer Timer1;
        private ToolStripMenuItem mountToolStripMenuItem;
        private ToolStripMenuItem setupDriverToolStripMenuItem;
        private ToolStripMenuItem connectToolStripMenuItem;
        private ToolStripMenuItem disconnectToolStripMenuItem;
        private ToolStripMenuItem configurationToolStripMenuItem;
        private ToolStripMenuItem saveConfigurationToolStripMenuItem;
        private ToolStripMenuItem loadConfigurationToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem showDocumentationToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripStatusLabel toolStripStatusLabel2;
        private MenuStrip menuStrip1;
        private Timer Timer100ms;
        private SaveFileDialog saveFilePropertiesDialog1;
        private OpenFileDialog openFilePropertiesDialog1;
        private SaveFileDialog saveFileDialog1;
        private OpenFileDialog openFileDialog1;
        private ToolStripMenuItem networkToolStripMenuItem;
        private ToolStripMenuItem configureLANToolStripMenuItem;
        private ToolStripMenuItem configureWLANToolStripMenuItem;
        TMPropertyPanel tablepanel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.Timer1 = new System.Windows.Forms.Timer(this.components);
            this.mountToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setupDriverToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.connectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disconnectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showDocumentationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.networkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configureLANToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configureWLANToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Timer100ms = new System.Windows.Forms.Timer(this.components);
            this.saveFilePropertiesDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openFilePropertiesDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.tablepanel = new TMPropertyPanel();
            this.statusStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Timer1
            // 
            this.Timer1.Enabled = true;
            this.Timer1.Interval = 2000;
            this.Timer1.Tick += new System.EventHandler(this.Timer1_Tick);
            // 
            // mountToolStripMenuItem
            // 
            this.mountToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setupDriverToolStripMenuItem,
            this.connectToolStripMenuItem,
            this.disconnectToolStripMenuItem});
            this.mountToolStripMenuItem.Name = "mountToolStripMenuItem";
            this.mountToolStripMenuItem.Size = new System.Drawing.Size(55, 20);
            this.mountToolStripMenuItem.Text = "&Mount";
            // 
            // setupDriverToolStripMenuItem
            // 
            this.setupDriverToolStripMenuItem.Name = "setupDriverToolStripMenuItem";
            this.setupDriverToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.setupDriverToolStripMenuItem.Text = "&Setup driver...";
            this.setupDriverToolStripMenuItem.Click += new System.EventHandler(this.SetupDriver_Click);
            // 
            // connectToolStripMenuItem
            // 
            this.connectToolStripMenuItem.Name = "connectToolStripMenuItem";
            this.connectToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.connectToolStripMenuItem.Text = "&Connect";
            this.connectToolStripMenuItem.Click += new System.EventHandler(this.Connect_Click);
            // 
            // disconnectToolStripMenuItem
            // 
            this.disconnectToolStripMenuItem.Enabled = false;
            this.disconnectToolStripMenuItem.Name = "disconnectToolStripMenuItem";
            this.disconnectToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.disconnectToolStripMenuItem.Text = "&Disconnect";
            this.disconnectToolStripMenuItem.Click += new System.EventHandler(this.Disconnect_Click);
            // 
            // configurationToolStripMenuItem
            // 
            this.configurationToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveConfigurationToolStripMenuItem,
            this.loadConfigurationToolStripMenuItem});
            this.configurationToolStripMenuItem.Name = "configurationToolStripMenuItem";
            this.configurationToolStripMenuItem.Size = new System.Drawing.Size(93, 20);
            this.configurationToolStripMenuItem.Text = "&Configuration";
            // 
            // saveConfigurationToolStripMenuItem
            // 
            this.saveConfigurationToolStripMenuItem.Name = "saveConfigurationToolStripMenuItem";
            this.saveConfigurationToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.saveConfigurationToolStripMenuItem.Text = "&Backup configuration...";
            this.saveConfigurationToolStripMenuItem.Click += new System.EventHandler(this.SaveConfiguration_Click);
            // 
            // loadConfigurationToolStripMenuItem
            // 
            this.loadConfigurationToolStripMenuItem.Name = "loadConfigurationToolStripMenuItem";
            this.loadConfigurationToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.loadConfigurationToolStripMenuItem.Text = "&Restore configuration...";
            this.loadConfigurationToolStripMenuItem.Click += new System.EventHandler(this.LoadConfiguration_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showDocumentationToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // showDocumentationToolStripMenuItem
            // 
            this.showDocumentationToolStripMenuItem.Name = "showDocumentationToolStripMenuItem";
            this.showDocumentationToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.showDocumentationToolStripMenuItem.Text = "&Show documentation...";
            this.showDocumentationToolStripMenuItem.Click += new System.EventHandler(this.showDocumentationToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.aboutToolStripMenuItem.Text = "&About...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel2});
            this.statusStrip1.Location = new System.Drawing.Point(0, 534);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(492, 22);
            this.statusStrip1.TabIndex = 18;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(79, 17);
            this.toolStripStatusLabel1.Text = "Disconnected";
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(16, 17);
            this.toolStripStatusLabel2.Text = "...";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mountToolStripMenuItem,
            this.configurationToolStripMenuItem,
            this.networkToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(492, 24);
            this.menuStrip1.TabIndex = 19;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // networkToolStripMenuItem
            // 
            this.networkToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.configureLANToolStripMenuItem,
            this.configureWLANToolStripMenuItem});
            this.networkToolStripMenuItem.Name = "networkToolStripMenuItem";
            this.networkToolStripMenuItem.Size = new System.Drawing.Size(64, 20);
            this.networkToolStripMenuItem.Text = "&Network";
            // 
            // configureLANToolStripMenuItem
            // 
            this.configureLANToolStripMenuItem.Enabled = false;
            this.configureLANToolStripMenuItem.Name = "configureLANToolStripMenuItem";
            this.configureLANToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.configureLANToolStripMenuItem.Text = "Configure &LAN...";
            this.configureLANToolStripMenuItem.Click += new System.EventHandler(this.configureLANToolStripMenuItem_Click);
            // 
            // configureWLANToolStripMenuItem
            // 
            this.configureWLANToolStripMenuItem.Enabled = false;
            this.configureWLANToolStripMenuItem.Name = "configureWLANToolStripMenuItem";
            this.configureWLANToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.configureWLANToolStripMenuItem.Text = "Configure &WLAN...";
            this.configureWLANToolStripMenuItem.Click += new System.EventHandler(this.configureWLANToolStripMenuItem_Click);
            // 
            // Timer100ms
            // 
            this.Timer100ms.Enabled = true;
            this.Timer100ms.Tick += new System.EventHandler(this.Timer100ms_Tick);
            // 
            // tablepanel
            // 
            this.tablepanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tablepanel.AutoScroll = true;
            this.tablepanel.BackColor = System.Drawing.SystemColors.Window;
            this.tablepanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tablepanel.Location = new System.Drawing.Point(0, 27);
            this.tablepanel.Name = "tablepanel";
            this.tablepanel.Size = new System.Drawing.Size(492, 504);
            this.tablepanel.TabIndex = 20;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(492, 556);
            this.Controls.Add(this.tablepanel);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainForm";
            this.Text = "cylaVia Mount Configurator";
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public class TMPropertyPanel : Panel
        {
            
            private TMPropertyPanelLayout layoutEngine;

            public TMPropertyPanel()
            {
            }
            
            public override System.Windows.Forms.Layout.LayoutEngine LayoutEngine
            {
                get
                {
                    if (layoutEngine == null)
                    {
                        layoutEngine = new TMPropertyPanelLayout();
                    }
                    return layoutEngine;
                }
            }

            public int GetRowFromControl(Control c)
            {
                return layoutEngine.GetRowFromControl(c);
            }

            public Control GetControlFromPosition(int index, int row)
            {
                return layoutEngine.GetControlFromPosition(index, row);
            }
            public void RemoveControl(Control c)
            {
                layoutEngine.RemoveControlFromLists(c);
                Controls.Remove(c);
            }
            public void RemoveRow(int row)
            {
                var controls = layoutEngine.GetControls(row);
                layoutEngine.DeleteRow(row);
                foreach (var control in controls)
                {
                    Controls.Remove(control);
                }
            }
            public void SetControlRow(Control c, int row)
            {
                layoutEngine.SetControlRow(c, row);
            }
            public int GetRowCount()
            {
                return layoutEngine.GetRowCount();
            }
            public void InsertRow(int row)
            {
                layoutEngine.InsertRow(row);
            }

        }
        public class TMPropertyPanelLayout : System.Windows.Forms.Layout.LayoutEngine
        {
            public List<Control> GetControls(int row)
            {
                if (row >= this.controls.Count)
                    return new List<Control>();
                return this.controls[row];
            }

            public int GetRowCount()
            {
                return this.controls.Count;
            }
            private List<List<Control>> controls = new List<List<Control>>();
            private void GrowControlList(int rows)
            {
                while (this.controls.Count < rows)
                {
                    this.controls.Add(new List<Control>());
                }
            }
            public void RemoveControlFromLists(Control c)
            {
                foreach (List<Control> row in controls)
                {
                    foreach (Control cc in row)
                    {
                        if (cc == c)
                        {
                            row.Remove(cc);
                            break;
                        }
                    }
                }
            }
            public int GetRowFromControl(Control c)
            {
                foreach (List<Control> row in controls)
                {
                    foreach (Control cc in row)
                    {
                        if (cc == c)
                        {
                            return controls.IndexOf(row);
                        }
                    }
                }
                return -1;
            }
            public Control GetControlFromPosition(int index, int row)
            {
                if (row >= controls.Count)
                {
                    return null;
                }
                if (index >= controls[row].Count)
                {
                    return null;
                }
                return controls[row][index];
            }
            public void SetControlRow(Control c, int row)
            {
                if (this.controls.Count <= row)
                {
                    GrowControlList(row + 1);
                }
                RemoveControlFromLists(c);
                this.controls[row].Add(c);
            }
            public void InsertRow(int row)
            {
                if (row < this.controls.Count)
                    this.controls.Insert(row, new List<Control>());
            }
            public void InsertControlsRow(List<Control> cs, int row)
            {
                foreach (Control c in cs)
                {
                    RemoveControlFromLists(c);
                }
                GrowControlList(row + 1);
                this.controls.Insert(row, cs);
            }
            public void DeleteRow(int row)
            {
                if (row < controls.Count)
                    controls.RemoveAt(row);
            }
            int min_col0_width = 200;
            public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
            {
                Control c = container as Control;
                Rectangle rec = c.DisplayRectangle;
                Point pt = rec.Location;
                foreach (var row in controls)
                {
                    pt.X = rec.X;
                    int row_height = 0;
                    foreach (var control in row)
                    {
                        if (control.AutoSize)
                        {
                            control.Size = control.GetPreferredSize(rec.Size);
                        }
                        if (control.Height + control.Margin.Bottom > row_height)
                        {
                            row_height = control.Height + control.Margin.Bottom;
                        }
                    }
                    foreach (var control in row)
                    {
                        Point pt1 = new Point(pt.X, pt.Y + (row_height - control.Height - control.Margin.Bottom) / 2);
                        control.Location = pt1;
                        pt.X += control.Width;
                        if (pt.X < this.min_col0_width)
                        {
                            pt.X = this.min_col0_width;
                        }
                    }
                    pt.Y += row_height;
                }
                return false;
            }
        }

        


#region Data type classes
        class TextBoxWithStringParameters : TextBox
        {
            public int min_length = 1;
            public int max_length = 1;
            public bool trim = true;
            public string allowed_chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
        }
        class TextBoxWithIPParameters : TextBox
        {
        }
        class TextBoxWithIPMaskParameters : TextBox
        {
        }
        class TextBoxWithNumberParameters: TextBox
        {
            public int decimals;
            public Double min;
            public Double max;
        }
        class TextBoxWithAngleParameters : TextBox
        {
            public int decimals;
            public int first_element;
            public int last_element;
            public Double min;
            public Double max;
        }
        class ComboBoxChoice: ComboBox 
        { 
        }
        class ComboBoxOnOff : ComboBox
        {
            public ComboBoxOnOff()
            {
                DropDownStyle = ComboBoxStyle.DropDownList;
                Items.Add("Off");
                Items.Add("On");
                SelectedIndex = 0;
            }
            public bool On
            {
                get
                {
                    return (SelectedIndex == 1);
                }
                set
                {
                    SelectedIndex = value ? 1 : 0;
                }

            }
        }
        class PanelWithBinaryData : Panel
        {
            public string typeidentifier;
            public bool isreadonly;
            public Button save;
            public Button load;
            public Label info;
            public PanelWithBinaryData()
            {
                this.AutoSize = true;
                this.info = new Label();
                this.save = new Button();
                this.load = new System.Windows.Forms.Button();
                this.save.Width = 100;
                this.load.Width = 100;
                this.save.BackColor = SystemColors.ButtonFace;
                this.load.BackColor = SystemColors.ButtonFace;
                this.Controls.Add(this.save);
                this.Controls.Add(this.load);
                this.save.Text = "Backup data...";
                this.load.Text = "Restore data...";
                this.load.Left = this.save.Left + this.save.Width;
            }
            public void AdjustView()
            {
                load.Visible = !isreadonly;
                this.info.Text = typeidentifier;
            }
        }
#endregion Data type classes
    }
}
