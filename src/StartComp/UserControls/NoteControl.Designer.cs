using StartComp.Properties;
using StartComp.UserControls.Base;

namespace StartComp.UserControls
{
    public sealed partial class NoteControl
    {
        private RequestCloseClientPanel clientPanel;
        private System.Windows.Forms.GroupBox gbNote;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lbNoteName;
        private System.Windows.Forms.TextBox tbNoteName;
        private System.Windows.Forms.TextBox tbNoteContent;

        private void InitializeComponent()
        {
            this.clientPanel = new RequestCloseClientPanel();
            this.gbNote = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lbNoteName = new System.Windows.Forms.Label();
            this.tbNoteName = new System.Windows.Forms.TextBox();
            this.tbNoteContent = new System.Windows.Forms.TextBox();
            this.clientPanel.SuspendLayout();
            this.gbNote.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // clientPanel
            // 
            this.clientPanel.BackColor = System.Drawing.Color.White;
            this.clientPanel.Controls.Add(this.gbNote);
            this.clientPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clientPanel.Name = "clientPanel";
            this.clientPanel.Padding = new System.Windows.Forms.Padding(8);
            this.clientPanel.ParentPanel = this.PanelClient;
            // 
            // gbNote
            // 
            this.gbNote.Controls.Add(this.tableLayoutPanel1);
            this.gbNote.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbNote.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.gbNote.Name = "gbNote";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.lbNoteName, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tbNoteName, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.tbNoteContent, 0, 1);
            this.tableLayoutPanel1.SetColumnSpan(this.tbNoteContent, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // lbNoteName
            // 
            this.lbNoteName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbNoteName.AutoSize = true;
            this.lbNoteName.Name = "lbNoteName";
            this.lbNoteName.Text = Resources.lbl_name;
            // 
            // tbNoteName
            // 
            this.tbNoteName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbNoteName.Name = "tbNoteName";
            this.tbNoteName.TabIndex = 0;
            // 
            // tbNoteContent
            // 
            this.tbNoteContent.AcceptsReturn = true;
            this.tbNoteContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbNoteContent.Multiline = true;
            this.tbNoteContent.Name = "tbNoteContent";
            this.tbNoteContent.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbNoteContent.TabIndex = 1;
            // 
            // NoteControl
            // 
            this.Name = "NoteControl";
            this.clientPanel.ResumeLayout(false);
            this.gbNote.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
