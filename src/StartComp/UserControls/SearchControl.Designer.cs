using StartComp.UserControls.Base;
using StartComp.UserInterface;

namespace StartComp.UserControls
{
    partial class SearchControl
    {
        private System.ComponentModel.IContainer components;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchControl));
            this.clientPanel = new RequestCloseClientPanel();
            this.gbResults = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tbResults = new System.Windows.Forms.TextBox();
            this.lvResults = new StartComp.Controls.ListViewEx();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.gbSearchRestrictions = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.tbFilesContainingString = new System.Windows.Forms.TextBox();
            this.cbIncludeSubdirectories = new System.Windows.Forms.CheckBox();
            this.cbFilesContainingString = new System.Windows.Forms.CheckBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.cbFilesNewer = new System.Windows.Forms.CheckBox();
            this.dtpFilesNewer = new System.Windows.Forms.DateTimePicker();
            this.cbFilesOlder = new System.Windows.Forms.CheckBox();
            this.dtpFilesOlder = new System.Windows.Forms.DateTimePicker();
            this.cbEncoding = new System.Windows.Forms.ComboBox();
            this.gbSearchOptions = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tbSearchFilename = new System.Windows.Forms.TextBox();
            this.lbSearchFilename = new System.Windows.Forms.Label();
            this.tbSearchDirectory = new System.Windows.Forms.TextBox();
            this.lbSearchDirectory = new System.Windows.Forms.Label();
            this.btnSearchDirectory = new System.Windows.Forms.Button();
            this.clientPanel.SuspendLayout();
            this.gbResults.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.gbSearchRestrictions.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.gbSearchOptions.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // clientPanel
            // 
            this.clientPanel.BackColor = System.Drawing.Color.White;
            this.clientPanel.Controls.Add(this.gbResults);
            this.clientPanel.Controls.Add(this.gbSearchRestrictions);
            this.clientPanel.Controls.Add(this.gbSearchOptions);
            resources.ApplyResources(this.clientPanel, "clientPanel");
            this.clientPanel.Name = "clientPanel";
            this.clientPanel.ParentPanel = this.PanelClient;
            // 
            // gbResults
            // 
            this.gbResults.Controls.Add(this.tableLayoutPanel2);
            resources.ApplyResources(this.gbResults, "gbResults");
            this.gbResults.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.gbResults.Name = "gbResults";
            this.gbResults.TabStop = false;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.tbResults, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.lvResults, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // tbResults
            // 
            resources.ApplyResources(this.tbResults, "tbResults");
            this.tbResults.Name = "tbResults";
            this.tbResults.ReadOnly = true;
            this.tbResults.GotFocus += new System.EventHandler(this.TextBoxResultsGotFocus);
            // 
            // lvResults
            // 
            resources.ApplyResources(this.lvResults, "lvResults");
            this.lvResults.FullRowSelect = true;
            this.lvResults.LockColumnSize = true;
            this.lvResults.MultiSelect = false;
            this.lvResults.Name = "lvResults";
            this.lvResults.SmallImageList = this.imageList1;
            this.lvResults.TileHeight = 0;
            this.lvResults.TileSize = new System.Drawing.Size(1, 1);
            this.lvResults.TileWidth = 0;
            this.lvResults.UseCompatibleStateImageBehavior = false;
            this.lvResults.View = System.Windows.Forms.View.Details;
            this.lvResults.VirtualMode = true;
            this.lvResults.CacheVirtualItems += new System.Windows.Forms.CacheVirtualItemsEventHandler(this.ListViewResultsCacheVirtualItems);
            this.lvResults.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.ListViewResultsRetrieveVirtualItem);
            this.lvResults.SearchForVirtualItem += new System.Windows.Forms.SearchForVirtualItemEventHandler(this.ListViewResultsSearchForVirtualItem);
            this.lvResults.SelectedIndexChanged += new System.EventHandler(this.ListViewResultsSelectedIndexChanged);
            this.lvResults.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ListViewResultsMouseDoubleClick);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            resources.ApplyResources(this.imageList1, "imageList1");
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // gbSearchRestrictions
            // 
            this.gbSearchRestrictions.Controls.Add(this.tableLayoutPanel4);
            resources.ApplyResources(this.gbSearchRestrictions, "gbSearchRestrictions");
            this.gbSearchRestrictions.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.gbSearchRestrictions.Name = "gbSearchRestrictions";
            this.gbSearchRestrictions.TabStop = false;
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.tbFilesContainingString, 1, 1);
            this.tableLayoutPanel4.Controls.Add(this.cbIncludeSubdirectories, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.cbFilesContainingString, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.flowLayoutPanel1, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.cbEncoding, 2, 1);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // tbFilesContainingString
            // 
            resources.ApplyResources(this.tbFilesContainingString, "tbFilesContainingString");
            this.tbFilesContainingString.Name = "tbFilesContainingString";
            // 
            // cbIncludeSubdirectories
            // 
            resources.ApplyResources(this.cbIncludeSubdirectories, "cbIncludeSubdirectories");
            this.cbIncludeSubdirectories.Name = "cbIncludeSubdirectories";
            this.cbIncludeSubdirectories.UseVisualStyleBackColor = true;
            // 
            // cbFilesContainingString
            // 
            resources.ApplyResources(this.cbFilesContainingString, "cbFilesContainingString");
            this.cbFilesContainingString.Name = "cbFilesContainingString";
            this.cbFilesContainingString.UseVisualStyleBackColor = true;
            this.cbFilesContainingString.CheckedChanged += new System.EventHandler(this.FilesContainingStringCheckedChanged);
            // 
            // flowLayoutPanel1
            // 
            this.tableLayoutPanel4.SetColumnSpan(this.flowLayoutPanel1, 2);
            this.flowLayoutPanel1.Controls.Add(this.cbFilesNewer);
            this.flowLayoutPanel1.Controls.Add(this.dtpFilesNewer);
            this.flowLayoutPanel1.Controls.Add(this.cbFilesOlder);
            this.flowLayoutPanel1.Controls.Add(this.dtpFilesOlder);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // cbFilesNewer
            // 
            resources.ApplyResources(this.cbFilesNewer, "cbFilesNewer");
            this.cbFilesNewer.Name = "cbFilesNewer";
            this.cbFilesNewer.UseVisualStyleBackColor = true;
            this.cbFilesNewer.CheckedChanged += new System.EventHandler(this.FilesNewerCheckedChanged);
            // 
            // dtpFilesNewer
            // 
            resources.ApplyResources(this.dtpFilesNewer, "dtpFilesNewer");
            this.dtpFilesNewer.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpFilesNewer.Name = "dtpFilesNewer";
            // 
            // cbFilesOlder
            // 
            resources.ApplyResources(this.cbFilesOlder, "cbFilesOlder");
            this.cbFilesOlder.Name = "cbFilesOlder";
            this.cbFilesOlder.UseVisualStyleBackColor = true;
            this.cbFilesOlder.CheckedChanged += new System.EventHandler(this.FilesOlderCheckedChanged);
            // 
            // dtpFilesOlder
            // 
            resources.ApplyResources(this.dtpFilesOlder, "dtpFilesOlder");
            this.dtpFilesOlder.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpFilesOlder.Name = "dtpFilesOlder";
            // 
            // cbEncoding
            // 
            this.cbEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbEncoding, "cbEncoding");
            this.cbEncoding.FormattingEnabled = true;
            this.cbEncoding.Items.AddRange(new object[] {
            resources.GetString("cbEncoding.Items"),
            resources.GetString("cbEncoding.Items1")});
            this.cbEncoding.Name = "cbEncoding";
            // 
            // gbSearchOptions
            // 
            this.gbSearchOptions.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.gbSearchOptions, "gbSearchOptions");
            this.gbSearchOptions.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.gbSearchOptions.Name = "gbSearchOptions";
            this.gbSearchOptions.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.tbSearchFilename, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lbSearchFilename, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tbSearchDirectory, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lbSearchDirectory, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnSearchDirectory, 2, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // tbSearchFilename
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.tbSearchFilename, 2);
            resources.ApplyResources(this.tbSearchFilename, "tbSearchFilename");
            this.tbSearchFilename.Name = "tbSearchFilename";
            // 
            // lbSearchFilename
            // 
            resources.ApplyResources(this.lbSearchFilename, "lbSearchFilename");
            this.lbSearchFilename.Name = "lbSearchFilename";
            // 
            // tbSearchDirectory
            // 
            this.tbSearchDirectory.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.tbSearchDirectory.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            resources.ApplyResources(this.tbSearchDirectory, "tbSearchDirectory");
            this.tbSearchDirectory.Name = "tbSearchDirectory";
            // 
            // lbSearchDirectory
            // 
            resources.ApplyResources(this.lbSearchDirectory, "lbSearchDirectory");
            this.lbSearchDirectory.Name = "lbSearchDirectory";
            // 
            // btnSearchDirectory
            // 
            resources.ApplyResources(this.btnSearchDirectory, "btnSearchDirectory");
            this.btnSearchDirectory.Name = "btnSearchDirectory";
            this.btnSearchDirectory.UseVisualStyleBackColor = true;
            this.btnSearchDirectory.Click += new System.EventHandler(this.SearchDirectoryClicked);
            // 
            // SearchControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SearchControl";
            this.clientPanel.ResumeLayout(false);
            this.gbResults.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.gbSearchRestrictions.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.gbSearchOptions.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private RequestCloseClientPanel clientPanel;
        private System.Windows.Forms.GroupBox gbResults;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TextBox tbResults;
        private StartComp.Controls.ListViewEx lvResults;
        private System.Windows.Forms.GroupBox gbSearchRestrictions;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.TextBox tbFilesContainingString;
        private System.Windows.Forms.CheckBox cbIncludeSubdirectories;
        private System.Windows.Forms.CheckBox cbFilesContainingString;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.CheckBox cbFilesNewer;
        private System.Windows.Forms.DateTimePicker dtpFilesNewer;
        private System.Windows.Forms.CheckBox cbFilesOlder;
        private System.Windows.Forms.DateTimePicker dtpFilesOlder;
        private System.Windows.Forms.ComboBox cbEncoding;
        private System.Windows.Forms.GroupBox gbSearchOptions;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TextBox tbSearchFilename;
        private System.Windows.Forms.Label lbSearchFilename;
        private System.Windows.Forms.TextBox tbSearchDirectory;
        private System.Windows.Forms.Label lbSearchDirectory;
        private System.Windows.Forms.Button btnSearchDirectory;
        private System.Windows.Forms.ImageList imageList1;
    }
}
