/*
 * Shows the history resource in a read-only text box and turns on one footer button, labelled
 * Close, whose click asks the owner to close the control.
 */
using StartComp.Properties;
using StartComp.UserControls.Base;
using System;
using System.Windows.Forms;

namespace StartComp.UserControls
{
    /// <summary>
    /// Shows the version history; its only button closes it.
    /// </summary>
    public sealed partial class HistoryControl : RequestCloseControl
    {
        public HistoryControl()
        {
            this.InitializeComponent();

            this.rtbHistory.Text = Resources.historytxt;
        }

        protected override void FooterRightRightClicked(object sender, EventArgs e)
        {
            // With no handler attached, the click does nothing; otherwise the owner receives this
            // control and DialogResult.OK.
            if (this.RequestCloseHandler != null)
            {
                this.RequestCloseHandler.Invoke(this, new RequestCloseEventArgs(this, DialogResult.OK));
            }
        }

        protected override void InitializeControlConfig()
        {
            this.ControlConfig = new RequestCloseControlConfig();

            this.ControlConfig.IsFooterRightRightVisible = true;
            this.ControlConfig.FooterRightRightText = Resources.btnClose;
        }
    }
}
