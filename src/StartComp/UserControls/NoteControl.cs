/*
 * Shows a name box and a multi-line content box in a group box captioned with the constructor's
 * title. NoteName and NoteContent read and write the boxes' text unchanged. The OK and Cancel
 * footer buttons raise RequestCloseHandler with DialogResult.OK or Cancel and do nothing when no
 * handler is attached. The host reads the properties back after OK.
 */
using StartComp.Properties;
using StartComp.UserControls.Base;
using System;
using System.Windows.Forms;

namespace StartComp.UserControls
{
    /// <summary>
    /// Edits a note's name and content; the host reads both back on OK.
    /// </summary>
    public sealed partial class NoteControl : RequestCloseControl
    {
        public NoteControl(string title)
        {
            this.InitializeComponent();

            // Set after InitializeComponent because gbNote is only created there.
            this.gbNote.Text = title;
        }

        public string NoteName
        {
            get { return this.tbNoteName.Text; }
            set { this.tbNoteName.Text = value; }
        }

        public string NoteContent
        {
            get { return this.tbNoteContent.Text; }
            set { this.tbNoteContent.Text = value; }
        }

        protected override void FooterRightLeftClicked(object sender, EventArgs e)
        {
            if (this.RequestCloseHandler != null)
            {
                this.RequestCloseHandler.Invoke(this, new RequestCloseEventArgs(this, DialogResult.OK));
            }
        }

        protected override void FooterRightRightClicked(object sender, EventArgs e)
        {
            if (this.RequestCloseHandler != null)
            {
                this.RequestCloseHandler.Invoke(this, new RequestCloseEventArgs(this, DialogResult.Cancel));
            }
        }

        protected override void InitializeControlConfig()
        {
            // OK sits on the left footer button and Cancel on the right, matching the two click
            // overrides above.
            this.ControlConfig = new RequestCloseControlConfig();

            this.ControlConfig.IsFooterRightLeftVisible = true;
            this.ControlConfig.FooterRightLeftText = Resources.btnOk;

            this.ControlConfig.IsFooterRightRightVisible = true;
            this.ControlConfig.FooterRightRightText = Resources.btnCancel;
        }
    }
}
