using StartComp.Properties;
using StartComp.UserControls.Base;

namespace StartComp.UserControls
{
    public sealed partial class IconChooseControl
    {
        private System.ComponentModel.IContainer components;
        private RequestCloseClientPanel clientPanel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lbIconFile;
        private System.Windows.Forms.TextBox tbIconFile;
        private System.Windows.Forms.NumericUpDown nudIconIndex;
        private System.Windows.Forms.Button btnIconFile;
        private System.Windows.Forms.ListView lvIcons;
        private System.Windows.Forms.ImageList ilIcons;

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
            this.components = new System.ComponentModel.Container();
            this.clientPanel = new RequestCloseClientPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lbIconFile = new System.Windows.Forms.Label();
            this.tbIconFile = new System.Windows.Forms.TextBox();
            this.nudIconIndex = new System.Windows.Forms.NumericUpDown();
            this.btnIconFile = new System.Windows.Forms.Button();
            this.lvIcons = new System.Windows.Forms.ListView();
            this.ilIcons = new System.Windows.Forms.ImageList(this.components);
            this.clientPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudIconIndex)).BeginInit();
            this.SuspendLayout();
            // 
            // clientPanel
            // 
            this.clientPanel.BackColor = System.Drawing.Color.White;
            this.clientPanel.Controls.Add(this.tableLayoutPanel1);
            this.clientPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clientPanel.Name = "clientPanel";
            this.clientPanel.Padding = new System.Windows.Forms.Padding(8);
            this.clientPanel.ParentPanel = this.PanelClient;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.Controls.Add(this.lbIconFile, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tbIconFile, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.nudIconIndex, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnIconFile, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.lvIcons, 0, 1);
            this.tableLayoutPanel1.SetColumnSpan(this.lvIcons, 4);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // lbIconFile
            // 
            this.lbIconFile.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbIconFile.AutoSize = true;
            this.lbIconFile.Name = "lbIconFile";
            this.lbIconFile.Text = Resources.lbl_path;
            // 
            // tbIconFile
            // 
            this.tbIconFile.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tbIconFile.Name = "tbIconFile";
            this.tbIconFile.TabIndex = 0;
            this.tbIconFile.TextChanged += new System.EventHandler(this.IconFileTextChanged);
            // 
            // nudIconIndex
            // 
            this.nudIconIndex.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.nudIconIndex.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.nudIconIndex.Name = "nudIconIndex";
            this.nudIconIndex.Size = new System.Drawing.Size(56, 20);
            this.nudIconIndex.TabIndex = 1;
            // 
            // btnIconFile
            // 
            this.btnIconFile.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnIconFile.Name = "btnIconFile";
            this.btnIconFile.Size = new System.Drawing.Size(30, 23);
            this.btnIconFile.TabIndex = 2;
            this.btnIconFile.Text = "...";
            this.btnIconFile.Click += new System.EventHandler(this.BrowseClicked);
            // 
            // lvIcons
            // 
            this.lvIcons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvIcons.HideSelection = false;
            this.lvIcons.LargeImageList = this.ilIcons;
            this.lvIcons.MultiSelect = false;
            this.lvIcons.Name = "lvIcons";
            this.lvIcons.TabIndex = 3;
            this.lvIcons.SelectedIndexChanged += new System.EventHandler(this.IconsSelectedIndexChanged);
            // 
            // ilIcons
            // 
            this.ilIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.ilIcons.ImageSize = new System.Drawing.Size(32, 32);
            // 
            // IconChooseControl
            // 
            this.Name = "IconChooseControl";
            this.clientPanel.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudIconIndex)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
