// Stand-in for the Windows API Code Pack (Microsoft.WindowsAPICodePack.Dialogs), written for StartComp:
// the buttons, command links and progress bar the program puts on a task dialog.
using System;
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    /// <summary>
    /// A custom button of a task dialog. Clicking it raises <see cref="Click"/> only;
    /// the handler decides whether the dialog closes.
    /// </summary>
    public class TaskDialogButton
    {
        private bool enabled = true;

        public TaskDialogButton()
        {
        }

        public TaskDialogButton(string name, string text)
        {
            this.Name = name;
            this.Text = text;
        }

        public event EventHandler Click;

        public string Text { get; set; }

        public bool Default { get; set; }

        public bool Enabled
        {
            get { return this.enabled; }
            set
            {
                this.enabled = value;
                if (this.Button != null)
                {
                    this.Button.Enabled = value;
                }
            }
        }

        /// <summary>
        /// Gets the <see cref="TaskDialog"/> showing this button.
        /// </summary>
        public object HostingDialog { get; internal set; }

        internal string Name { get; private set; }

        /// <summary>
        /// The Windows Forms button while the dialog is shown.
        /// </summary>
        internal Button Button { get; set; }

        internal void RaiseClick()
        {
            if (this.Click != null)
            {
                this.Click(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// A command link: a wide button whose first text line is its title.
    /// </summary>
    public class TaskDialogCommandLink : TaskDialogButton
    {
    }

    /// <summary>
    /// The progress bar of a task dialog, from 0 to 100.
    /// </summary>
    public class TaskDialogProgressBar
    {
        private int value;

        public TaskDialogProgressBar(string name)
        {
            this.Name = name;
        }

        public int Value
        {
            get { return this.value; }
            set
            {
                this.value = value;
                if (this.Bar != null)
                {
                    this.Bar.Value = value;
                }
            }
        }

        internal string Name { get; private set; }

        /// <summary>
        /// The Windows Forms progress bar while the dialog is shown.
        /// </summary>
        internal ProgressBar Bar { get; set; }
    }
}
