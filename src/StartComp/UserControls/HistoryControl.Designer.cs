using StartComp.Properties;
using StartComp.UserControls.Base;

namespace StartComp.UserControls
{
    public sealed partial class HistoryControl
    {
        private RequestCloseClientPanel clientPanel;
        private System.Windows.Forms.GroupBox gbHistory;
        private StartComp.Controls.ReadOnlyRichTextBox rtbHistory;

        private void InitializeComponent()
        {
            this.clientPanel = new RequestCloseClientPanel();
            this.gbHistory = new System.Windows.Forms.GroupBox();
            this.rtbHistory = new StartComp.Controls.ReadOnlyRichTextBox();
            this.clientPanel.SuspendLayout();
            this.gbHistory.SuspendLayout();
            this.SuspendLayout();
            // 
            // clientPanel
            // 
            this.clientPanel.BackColor = System.Drawing.Color.White;
            this.clientPanel.Controls.Add(this.gbHistory);
            this.clientPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clientPanel.Name = "clientPanel";
            this.clientPanel.Padding = new System.Windows.Forms.Padding(8);
            this.clientPanel.ParentPanel = this.PanelClient;
            // 
            // gbHistory
            // 
            this.gbHistory.Controls.Add(this.rtbHistory);
            this.gbHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbHistory.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.gbHistory.Name = "gbHistory";
            this.gbHistory.Padding = new System.Windows.Forms.Padding(8);
            this.gbHistory.Text = Resources.history;
            // 
            // rtbHistory
            // 
            this.rtbHistory.BackColor = System.Drawing.Color.White;
            this.rtbHistory.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbHistory.Name = "rtbHistory";
            // 
            // HistoryControl
            // 
            this.Name = "HistoryControl";
            this.clientPanel.ResumeLayout(false);
            this.gbHistory.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
