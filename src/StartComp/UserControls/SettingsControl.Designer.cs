using StartComp.UserControls.Base;

namespace StartComp.UserControls
{
    public sealed partial class SettingsControl
    {
        private System.ComponentModel.IContainer components = null;
        private RequestCloseClientPanel clientPanel;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel8;
        private System.Windows.Forms.CheckBox cbAutoUpdate;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private System.Windows.Forms.CheckBox cbAutostart;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cbKey;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cbModifier1;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox cbModifier2;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.MaskedTextBox tbAppHorDist;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.MaskedTextBox tbAppVerDist;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox cbAnchor;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.MaskedTextBox tbAppWidth;
        private System.Windows.Forms.MaskedTextBox tbAppHeight;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox cbMonitor;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbAddUsrGrp;
        private System.Windows.Forms.ToolStripButton tsbDelUsrGrp;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private System.Windows.Forms.Button openIconButton;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button saveGroupButton;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbUsrGrpIcon;
        private System.Windows.Forms.TextBox tbUsrGrpName;
        private System.Windows.Forms.CheckBox cbVisUsrGrp;
        private StartComp.Controls.ListViewEx lvUsrGroups;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.CheckBox cbVisSpecialFolders;
        private System.Windows.Forms.CheckBox cbVisNotes;
        private System.Windows.Forms.CheckBox cbVisFavorites;
        private System.Windows.Forms.CheckBox cbVisDevices;
        private System.Windows.Forms.CheckBox cbVisOffice;
        private System.Windows.Forms.CheckBox cbVisMultimedia;
        private System.Windows.Forms.CheckBox cbVisInternet;
        private System.Windows.Forms.CheckBox cbVisGames;
        private System.Windows.Forms.CheckBox cbVisDevelopment;
        private System.Windows.Forms.CheckBox cbVisUtilities;
        private System.Windows.Forms.CheckBox cbVisFeeds;
        private System.Windows.Forms.CheckBox cbVisWinTools;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel9;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.ComboBox cbLanguage;
        private System.Windows.Forms.Label label1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsControl));
            this.clientPanel = new RequestCloseClientPanel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.panel3 = new System.Windows.Forms.Panel();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel8 = new System.Windows.Forms.TableLayoutPanel();
            this.cbAutoUpdate = new System.Windows.Forms.CheckBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this.cbAutostart = new System.Windows.Forms.CheckBox();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel9 = new System.Windows.Forms.TableLayoutPanel();
            this.label13 = new System.Windows.Forms.Label();
            this.cbLanguage = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.label8 = new System.Windows.Forms.Label();
            this.cbKey = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cbModifier1 = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cbModifier2 = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tbAppHorDist = new System.Windows.Forms.MaskedTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tbAppVerDist = new System.Windows.Forms.MaskedTextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.cbAnchor = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tbAppWidth = new System.Windows.Forms.MaskedTextBox();
            this.tbAppHeight = new System.Windows.Forms.MaskedTextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.cbMonitor = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.panel4 = new System.Windows.Forms.Panel();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbAddUsrGrp = new System.Windows.Forms.ToolStripButton();
            this.tsbDelUsrGrp = new System.Windows.Forms.ToolStripButton();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.openIconButton = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.saveGroupButton = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.tbUsrGrpIcon = new System.Windows.Forms.TextBox();
            this.tbUsrGrpName = new System.Windows.Forms.TextBox();
            this.cbVisUsrGrp = new System.Windows.Forms.CheckBox();
            this.lvUsrGroups = new StartComp.Controls.ListViewEx();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.cbVisSpecialFolders = new System.Windows.Forms.CheckBox();
            this.cbVisNotes = new System.Windows.Forms.CheckBox();
            this.cbVisFavorites = new System.Windows.Forms.CheckBox();
            this.cbVisDevices = new System.Windows.Forms.CheckBox();
            this.cbVisOffice = new System.Windows.Forms.CheckBox();
            this.cbVisMultimedia = new System.Windows.Forms.CheckBox();
            this.cbVisInternet = new System.Windows.Forms.CheckBox();
            this.cbVisGames = new System.Windows.Forms.CheckBox();
            this.cbVisDevelopment = new System.Windows.Forms.CheckBox();
            this.cbVisUtilities = new System.Windows.Forms.CheckBox();
            this.cbVisFeeds = new System.Windows.Forms.CheckBox();
            this.cbVisWinTools = new System.Windows.Forms.CheckBox();
            this.clientPanel.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.tableLayoutPanel8.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.tableLayoutPanel7.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.tableLayoutPanel9.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panel4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // clientPanel
            // 
            this.clientPanel.BackColor = System.Drawing.Color.White;
            this.clientPanel.Controls.Add(this.tabControl1);
            resources.ApplyResources(this.clientPanel, "clientPanel");
            this.clientPanel.Name = "clientPanel";
            this.clientPanel.ParentPanel = this.PanelClient;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.panel3);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Controls.Add(this.groupBox8);
            this.panel3.Controls.Add(this.groupBox7);
            this.panel3.Controls.Add(this.groupBox9);
            this.panel3.Controls.Add(this.groupBox3);
            this.panel3.Controls.Add(this.groupBox2);
            this.panel3.Controls.Add(this.groupBox1);
            this.panel3.Name = "panel3";
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.tableLayoutPanel8);
            resources.ApplyResources(this.groupBox8, "groupBox8");
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.TabStop = false;
            // 
            // tableLayoutPanel8
            // 
            resources.ApplyResources(this.tableLayoutPanel8, "tableLayoutPanel8");
            this.tableLayoutPanel8.Controls.Add(this.cbAutoUpdate, 0, 0);
            this.tableLayoutPanel8.Name = "tableLayoutPanel8";
            // 
            // cbAutoUpdate
            // 
            resources.ApplyResources(this.cbAutoUpdate, "cbAutoUpdate");
            this.cbAutoUpdate.Name = "cbAutoUpdate";
            this.cbAutoUpdate.UseVisualStyleBackColor = true;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.tableLayoutPanel7);
            resources.ApplyResources(this.groupBox7, "groupBox7");
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.TabStop = false;
            // 
            // tableLayoutPanel7
            // 
            resources.ApplyResources(this.tableLayoutPanel7, "tableLayoutPanel7");
            this.tableLayoutPanel7.Controls.Add(this.cbAutostart, 0, 0);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            // 
            // cbAutostart
            // 
            resources.ApplyResources(this.cbAutostart, "cbAutostart");
            this.cbAutostart.Name = "cbAutostart";
            this.cbAutostart.UseVisualStyleBackColor = true;
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.tableLayoutPanel9);
            resources.ApplyResources(this.groupBox9, "groupBox9");
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.TabStop = false;
            // 
            // tableLayoutPanel9
            // 
            resources.ApplyResources(this.tableLayoutPanel9, "tableLayoutPanel9");
            this.tableLayoutPanel9.Controls.Add(this.label13, 2, 0);
            this.tableLayoutPanel9.Controls.Add(this.cbLanguage, 1, 0);
            this.tableLayoutPanel9.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel9.Name = "tableLayoutPanel9";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.tableLayoutPanel9.SetColumnSpan(this.label13, 4);
            this.label13.Name = "label13";
            // 
            // cbLanguage
            // 
            resources.ApplyResources(this.cbLanguage, "cbLanguage");
            this.cbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLanguage.FormattingEnabled = true;
            this.cbLanguage.Items.AddRange(new object[] {
            resources.GetString("cbLanguage.Items"),
            resources.GetString("cbLanguage.Items1")});
            this.cbLanguage.Name = "cbLanguage";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.tableLayoutPanel3);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.label8, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.cbKey, 5, 0);
            this.tableLayoutPanel3.Controls.Add(this.label7, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.cbModifier1, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.label9, 4, 0);
            this.tableLayoutPanel3.Controls.Add(this.cbModifier2, 3, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // cbKey
            // 
            resources.ApplyResources(this.cbKey, "cbKey");
            this.cbKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbKey.FormattingEnabled = true;
            this.cbKey.Name = "cbKey";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // cbModifier1
            // 
            resources.ApplyResources(this.cbModifier1, "cbModifier1");
            this.cbModifier1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbModifier1.FormattingEnabled = true;
            this.cbModifier1.Name = "cbModifier1";
            this.cbModifier1.Enter += new System.EventHandler(this.ComboBoxModifier1Enter);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // cbModifier2
            // 
            resources.ApplyResources(this.cbModifier2, "cbModifier2");
            this.cbModifier2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbModifier2.FormattingEnabled = true;
            this.cbModifier2.Name = "cbModifier2";
            this.cbModifier2.Enter += new System.EventHandler(this.ComboBoxModifier2Enter);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tableLayoutPanel2);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.tbAppHorDist, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.label5, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.tbAppVerDist, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.label6, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.label12, 4, 0);
            this.tableLayoutPanel2.Controls.Add(this.cbAnchor, 5, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // tbAppHorDist
            // 
            resources.ApplyResources(this.tbAppHorDist, "tbAppHorDist");
            this.tbAppHorDist.Name = "tbAppHorDist";
            this.tbAppHorDist.Validating += new System.ComponentModel.CancelEventHandler(this.TextBoxAppHorDistValidating);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // tbAppVerDist
            // 
            resources.ApplyResources(this.tbAppVerDist, "tbAppVerDist");
            this.tbAppVerDist.Name = "tbAppVerDist";
            this.tbAppVerDist.Validating += new System.ComponentModel.CancelEventHandler(this.TextBoxAppVerDistValidating);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // cbAnchor
            // 
            resources.ApplyResources(this.cbAnchor, "cbAnchor");
            this.cbAnchor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAnchor.FormattingEnabled = true;
            this.cbAnchor.Name = "cbAnchor";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.tbAppWidth, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.tbAppHeight, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.label10, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.cbMonitor, 5, 0);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label4, 2, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // tbAppWidth
            // 
            resources.ApplyResources(this.tbAppWidth, "tbAppWidth");
            this.tbAppWidth.Name = "tbAppWidth";
            this.tbAppWidth.Validating += new System.ComponentModel.CancelEventHandler(this.TextBoxAppWidthValidating);
            // 
            // tbAppHeight
            // 
            resources.ApplyResources(this.tbAppHeight, "tbAppHeight");
            this.tbAppHeight.Name = "tbAppHeight";
            this.tbAppHeight.Validating += new System.ComponentModel.CancelEventHandler(this.TextBoxAppHeightValidating);
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // cbMonitor
            // 
            resources.ApplyResources(this.cbMonitor, "cbMonitor");
            this.cbMonitor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMonitor.FormattingEnabled = true;
            this.cbMonitor.Name = "cbMonitor";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.panel4);
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // panel4
            // 
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Controls.Add(this.groupBox5);
            this.panel4.Controls.Add(this.groupBox4);
            this.panel4.Name = "panel4";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.tableLayoutPanel5);
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // tableLayoutPanel5
            // 
            resources.ApplyResources(this.tableLayoutPanel5, "tableLayoutPanel5");
            this.tableLayoutPanel5.Controls.Add(this.toolStrip1, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.groupBox6, 0, 2);
            this.tableLayoutPanel5.Controls.Add(this.lvUsrGroups, 0, 1);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAddUsrGrp,
            this.tsbDelUsrGrp});
            this.toolStrip1.Name = "toolStrip1";
            // 
            // tsbAddUsrGrp
            // 
            this.tsbAddUsrGrp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAddUsrGrp.Image = StartComp.Properties.Resources._16_plus;
            resources.ApplyResources(this.tsbAddUsrGrp, "tsbAddUsrGrp");
            this.tsbAddUsrGrp.Name = "tsbAddUsrGrp";
            this.tsbAddUsrGrp.Click += new System.EventHandler(this.AddUserGroupClicked);
            // 
            // tsbDelUsrGrp
            // 
            this.tsbDelUsrGrp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDelUsrGrp.Image = StartComp.Properties.Resources._16_minus;
            resources.ApplyResources(this.tsbDelUsrGrp, "tsbDelUsrGrp");
            this.tsbDelUsrGrp.Name = "tsbDelUsrGrp";
            this.tsbDelUsrGrp.Click += new System.EventHandler(this.RemoveUserGroupClicked);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.tableLayoutPanel6);
            resources.ApplyResources(this.groupBox6, "groupBox6");
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.TabStop = false;
            // 
            // tableLayoutPanel6
            // 
            resources.ApplyResources(this.tableLayoutPanel6, "tableLayoutPanel6");
            this.tableLayoutPanel6.Controls.Add(this.openIconButton, 3, 0);
            this.tableLayoutPanel6.Controls.Add(this.label11, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.saveGroupButton, 3, 1);
            this.tableLayoutPanel6.Controls.Add(this.label3, 0, 1);
            this.tableLayoutPanel6.Controls.Add(this.tbUsrGrpIcon, 1, 0);
            this.tableLayoutPanel6.Controls.Add(this.tbUsrGrpName, 1, 1);
            this.tableLayoutPanel6.Controls.Add(this.cbVisUsrGrp, 2, 1);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            // 
            // openIconButton
            // 
            this.openIconButton.Image = StartComp.Properties.Resources._16_folder;
            resources.ApplyResources(this.openIconButton, "openIconButton");
            this.openIconButton.Name = "openIconButton";
            this.openIconButton.UseVisualStyleBackColor = true;
            this.openIconButton.Click += new System.EventHandler(this.OpenIconClicked);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // saveGroupButton
            // 
            this.saveGroupButton.Image = StartComp.Properties.Resources._16_floppy;
            resources.ApplyResources(this.saveGroupButton, "saveGroupButton");
            this.saveGroupButton.Name = "saveGroupButton";
            this.saveGroupButton.UseVisualStyleBackColor = true;
            this.saveGroupButton.Click += new System.EventHandler(this.SaveUserGroupClicked);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // tbUsrGrpIcon
            // 
            this.tableLayoutPanel6.SetColumnSpan(this.tbUsrGrpIcon, 2);
            resources.ApplyResources(this.tbUsrGrpIcon, "tbUsrGrpIcon");
            this.tbUsrGrpIcon.Name = "tbUsrGrpIcon";
            this.tbUsrGrpIcon.ReadOnly = true;
            // 
            // tbUsrGrpName
            // 
            resources.ApplyResources(this.tbUsrGrpName, "tbUsrGrpName");
            this.tbUsrGrpName.Name = "tbUsrGrpName";
            // 
            // cbVisUsrGrp
            // 
            resources.ApplyResources(this.cbVisUsrGrp, "cbVisUsrGrp");
            this.cbVisUsrGrp.Name = "cbVisUsrGrp";
            this.cbVisUsrGrp.UseVisualStyleBackColor = true;
            // 
            // lvUsrGroups
            // 
            this.lvUsrGroups.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.lvUsrGroups.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            resources.ApplyResources(this.lvUsrGroups, "lvUsrGroups");
            this.lvUsrGroups.FullRowSelect = true;
            this.lvUsrGroups.HideSelection = false;
            this.lvUsrGroups.LabelEdit = true;
            this.lvUsrGroups.LockColumnSize = true;
            this.lvUsrGroups.Name = "lvUsrGroups";
            this.lvUsrGroups.TileHeight = 0;
            this.lvUsrGroups.TileSize = new System.Drawing.Size(1, 1);
            this.lvUsrGroups.TileWidth = 0;
            this.lvUsrGroups.UseCompatibleStateImageBehavior = false;
            this.lvUsrGroups.View = System.Windows.Forms.View.Details;
            this.lvUsrGroups.SelectedIndexChanged += new System.EventHandler(this.ListViewUsrGroupsSelectedIndexChanged);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.tableLayoutPanel4);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.cbVisSpecialFolders, 0, 2);
            this.tableLayoutPanel4.Controls.Add(this.cbVisNotes, 1, 2);
            this.tableLayoutPanel4.Controls.Add(this.cbVisFavorites, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.cbVisDevices, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.cbVisOffice, 3, 2);
            this.tableLayoutPanel4.Controls.Add(this.cbVisMultimedia, 3, 1);
            this.tableLayoutPanel4.Controls.Add(this.cbVisInternet, 3, 0);
            this.tableLayoutPanel4.Controls.Add(this.cbVisGames, 2, 2);
            this.tableLayoutPanel4.Controls.Add(this.cbVisDevelopment, 2, 1);
            this.tableLayoutPanel4.Controls.Add(this.cbVisUtilities, 2, 0);
            this.tableLayoutPanel4.Controls.Add(this.cbVisFeeds, 1, 1);
            this.tableLayoutPanel4.Controls.Add(this.cbVisWinTools, 1, 0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // cbVisSpecialFolders
            // 
            resources.ApplyResources(this.cbVisSpecialFolders, "cbVisSpecialFolders");
            this.cbVisSpecialFolders.Name = "cbVisSpecialFolders";
            this.cbVisSpecialFolders.UseVisualStyleBackColor = true;
            // 
            // cbVisNotes
            // 
            resources.ApplyResources(this.cbVisNotes, "cbVisNotes");
            this.cbVisNotes.Name = "cbVisNotes";
            this.cbVisNotes.UseVisualStyleBackColor = true;
            // 
            // cbVisFavorites
            // 
            resources.ApplyResources(this.cbVisFavorites, "cbVisFavorites");
            this.cbVisFavorites.Name = "cbVisFavorites";
            this.cbVisFavorites.UseVisualStyleBackColor = true;
            // 
            // cbVisDevices
            // 
            resources.ApplyResources(this.cbVisDevices, "cbVisDevices");
            this.cbVisDevices.Name = "cbVisDevices";
            this.cbVisDevices.UseVisualStyleBackColor = true;
            // 
            // cbVisOffice
            // 
            resources.ApplyResources(this.cbVisOffice, "cbVisOffice");
            this.cbVisOffice.Name = "cbVisOffice";
            this.cbVisOffice.UseVisualStyleBackColor = true;
            // 
            // cbVisMultimedia
            // 
            resources.ApplyResources(this.cbVisMultimedia, "cbVisMultimedia");
            this.cbVisMultimedia.Name = "cbVisMultimedia";
            this.cbVisMultimedia.UseVisualStyleBackColor = true;
            // 
            // cbVisInternet
            // 
            resources.ApplyResources(this.cbVisInternet, "cbVisInternet");
            this.cbVisInternet.Name = "cbVisInternet";
            this.cbVisInternet.UseVisualStyleBackColor = true;
            // 
            // cbVisGames
            // 
            resources.ApplyResources(this.cbVisGames, "cbVisGames");
            this.cbVisGames.Name = "cbVisGames";
            this.cbVisGames.UseVisualStyleBackColor = true;
            // 
            // cbVisDevelopment
            // 
            resources.ApplyResources(this.cbVisDevelopment, "cbVisDevelopment");
            this.cbVisDevelopment.Name = "cbVisDevelopment";
            this.cbVisDevelopment.UseVisualStyleBackColor = true;
            // 
            // cbVisUtilities
            // 
            resources.ApplyResources(this.cbVisUtilities, "cbVisUtilities");
            this.cbVisUtilities.Name = "cbVisUtilities";
            this.cbVisUtilities.UseVisualStyleBackColor = true;
            // 
            // cbVisFeeds
            // 
            resources.ApplyResources(this.cbVisFeeds, "cbVisFeeds");
            this.cbVisFeeds.Name = "cbVisFeeds";
            this.cbVisFeeds.UseVisualStyleBackColor = true;
            // 
            // cbVisWinTools
            // 
            resources.ApplyResources(this.cbVisWinTools, "cbVisWinTools");
            this.cbVisWinTools.Name = "cbVisWinTools";
            this.cbVisWinTools.UseVisualStyleBackColor = true;
            // 
            // SettingsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SettingsControl";
            this.clientPanel.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.tableLayoutPanel8.ResumeLayout(false);
            this.tableLayoutPanel8.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.tableLayoutPanel7.ResumeLayout(false);
            this.tableLayoutPanel7.PerformLayout();
            this.groupBox9.ResumeLayout(false);
            this.tableLayoutPanel9.ResumeLayout(false);
            this.tableLayoutPanel9.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel6.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
