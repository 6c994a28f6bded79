using System;
using System.Windows.Forms;

namespace StartComp.Controls
{
    /// <summary>
    /// Class for read-only rich-text boxes with customized behavior.
    /// </summary>
    public sealed class ReadOnlyRichTextBox : RichTextBox
    {
        /// <summary>
        /// False only when built through the bool constructor; once set it never changes, so every
        /// handler below either always or never hides the caret.
        /// </summary>
        private readonly bool mustHideCaret = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReadOnlyRichTextBox"/> class with a hidden caret.
        /// </summary>
        public ReadOnlyRichTextBox()
        {
            // The base setters are used here because the new ReadOnly and TabStop below only have
            // getters, and the underlying control must really be read-only and skipped by Tab.
            base.ReadOnly = true;
            base.TabStop = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReadOnlyRichTextBox"/> class with or without a hidden caret.
        /// </summary>
        /// <param name="mustHideCaret">Value indicating whether the caret should be hidden or not.</param>
        public ReadOnlyRichTextBox(bool mustHideCaret)
        {
            this.mustHideCaret = mustHideCaret;
            base.ReadOnly = true;
            base.TabStop = false;
        }

        /// <summary>
        /// Gets a value indicating whether the text in the rich-text box is read-only.
        /// </summary>
        public new bool ReadOnly
        {
            // Hides the base property so callers of this type cannot make the box editable; code
            // holding it as a RichTextBox still reaches the base setter.
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether a control should be considered
        /// when using the <see cref="P:Keys.Tab"/> key.
        /// </summary>
        public new bool TabStop
        {
            get { return false; }
        }

        /// <summary>
        /// Hides the caret.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            // The caret is hidden again after each event that can make the control show it, since
            // a single hide does not last.
            HideCaret();
        }

        /// <summary>
        /// Hides the caret.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            HideCaret();
        }

        /// <summary>
        /// Hides the caret.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            HideCaret();
        }

        /// <summary>
        /// Hides the caret.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            HideCaret();
        }

        /// <summary>
        /// Hides the caret.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            HideCaret();
        }

        /// <summary>
        /// Hides the caret.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            HideCaret();
        }

        /// <summary>
        /// Hides the caret.
        /// </summary>
        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);
            HideCaret();
        }

        /// <summary>
        /// Hides the caret.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            HideCaret();
        }

        /// <summary>
        /// Hides the caret.
        /// </summary>
        private void HideCaret()
        {
            if (mustHideCaret)
            {
                // Reading Handle creates the window if it does not exist yet.
                NativeMethods.HideCaret(this.Handle);
            }
        }
    }
}
