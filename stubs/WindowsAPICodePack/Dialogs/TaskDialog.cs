// Stand-in for the Windows API Code Pack (Microsoft.WindowsAPICodePack.Dialogs), written for StartComp:
// the task dialog as a plain modal Windows Forms dialog built in code, with only the members the program calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    /// <summary>
    /// A modal dialog with an instruction, a text, an icon, command links, buttons, a progress bar,
    /// expandable details and a footer.
    /// </summary>
    public class TaskDialog : IDisposable
    {
        private const int Gap = 12;
        private const int Width = 440;

        private Form form;
        private Panel strip;
        private Label details;
        private Button detailsToggle;
        private CheckBox footerCheckBox;
        private bool detailsShown;
        private TaskDialogResult result;

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskDialog"/> class. The program passes true
        /// for its own windows' dialogs and false for the update dialogs; the stand-in shows both alike.
        /// </summary>
        public TaskDialog(bool ownedDialog)
        {
            this.Controls = new List<TaskDialogButton>();
        }

        public string Caption { get; set; }

        public string InstructionText { get; set; }

        public string Text { get; set; }

        public TaskDialogStandardIcon? Icon { get; set; }

        public TaskDialogStandardButtons StandardButtons { get; set; }

        /// <summary>
        /// Gets the custom buttons and command links, in the order they are shown.
        /// </summary>
        public List<TaskDialogButton> Controls { get; private set; }

        public TaskDialogProgressBar ProgressBar { get; set; }

        public string FooterText { get; set; }

        public TaskDialogStandardIcon? FooterIcon { get; set; }

        public string FooterCheckBoxText { get; set; }

        /// <summary>
        /// Gets whether the footer check box was ticked when the dialog closed.
        /// </summary>
        public bool? FooterCheckBoxChecked { get; private set; }

        public TaskDialogExpandedDetailsLocation ExpansionMode { get; set; }

        public string DetailsExpandedText { get; set; }

        public string DetailsExpandedLabel { get; set; }

        public string DetailsCollapsedLabel { get; set; }

        public TaskDialogStartupLocation StartupLocation { get; set; }

        public IntPtr OwnerWindowHandle { get; set; }

        /// <summary>
        /// Gets or sets whether Esc and the close box dismiss the dialog with <see cref="TaskDialogResult.Cancel"/>.
        /// </summary>
        public bool Cancelable { get; set; }

        /// <summary>
        /// Shows the dialog modally and returns the result of the button that closed it.
        /// </summary>
        public TaskDialogResult Show()
        {
            this.result = TaskDialogResult.None;
            Control owner = Control.FromHandle(this.OwnerWindowHandle);
            using (this.form = new Form())
            {
                this.Build();
                this.form.StartPosition = this.StartupLocation == TaskDialogStartupLocation.CenterOwner && owner != null
                    ? FormStartPosition.CenterParent
                    : FormStartPosition.CenterScreen;
                this.form.ShowDialog(owner);
            }

            this.form = null;
            foreach (TaskDialogButton button in this.Controls)
            {
                button.Button = null;
            }

            if (this.ProgressBar != null)
            {
                this.ProgressBar.Bar = null;
            }

            return this.result;
        }

        /// <summary>
        /// Closes the shown dialog; <see cref="Show"/> returns <paramref name="closingResult"/>.
        /// </summary>
        public void Close(TaskDialogResult closingResult)
        {
            this.result = closingResult;
            if (this.form != null)
            {
                this.form.Close();
            }
        }

        public void Dispose()
        {
            // Show disposes its form when it returns; nothing else is held.
        }

        private void Build()
        {
            Form f = this.form;
            f.Text = this.Caption;
            f.FormBorderStyle = FormBorderStyle.FixedDialog;
            f.MaximizeBox = false;
            f.MinimizeBox = false;
            f.ShowInTaskbar = false;
            f.ControlBox = this.Cancelable;
            f.BackColor = SystemColors.Window;
            f.KeyPreview = true;
            f.KeyDown += (sender, e) =>
            {
                if (e.KeyCode == Keys.Escape && this.Cancelable)
                {
                    this.Close(TaskDialogResult.Cancel);
                }
            };
            f.FormClosing += (sender, e) =>
            {
                if (this.result == TaskDialogResult.None)
                {
                    e.Cancel = !this.Cancelable;
                    this.result = this.Cancelable ? TaskDialogResult.Cancel : TaskDialogResult.None;
                }
            };
            f.FormClosed += (sender, e) =>
            {
                if (this.footerCheckBox != null)
                {
                    this.FooterCheckBoxChecked = this.footerCheckBox.Checked;
                }
            };

            // Content: icon, instruction, text, details, command links, progress bar.
            int x = Gap;
            if (this.Icon.HasValue)
            {
                f.Controls.Add(NewIcon(this.Icon.Value, Gap, Gap, 32));
                x += 32 + Gap;
            }

            int width = Width - x - Gap;
            Font instructionFont = new Font(f.Font.FontFamily, f.Font.Size + 3, FontStyle.Bold);
            f.Disposed += (sender, e) => instructionFont.Dispose();
            this.details = NewLabel(this.DetailsExpandedText, f.Font, width);
            this.detailsShown = false;
            var content = new List<Control>
            {
                NewLabel(this.InstructionText, instructionFont, width),
                NewLabel(this.Text, f.Font, width),
                this.details
            };
            content[0].ForeColor = Color.FromArgb(0, 51, 153);

            Button defaultButton = null;
            foreach (TaskDialogButton button in this.Controls)
            {
                button.HostingDialog = this;
                if (button is TaskDialogCommandLink)
                {
                    Button link = this.NewButton(button);
                    link.TextAlign = ContentAlignment.MiddleLeft;
                    link.Size = new Size(width, MeasureHeight(link.Text, link.Font, width - 16) + 16);
                    content.Add(link);
                    if (button.Default)
                    {
                        defaultButton = link;
                    }
                }
            }

            if (this.ProgressBar != null)
            {
                // The Windows Forms bar keeps its default range of 0 to 100, whereas the library's
                // progress bar also has settable Minimum and Maximum.
                this.ProgressBar.Bar = new ProgressBar { Name = this.ProgressBar.Name, Size = new Size(width, 16), Value = this.ProgressBar.Value };
                content.Add(this.ProgressBar.Bar);
            }

            foreach (Control control in content)
            {
                control.Left = x;
                f.Controls.Add(control);
            }

            // Strip below the content: details toggle and buttons, footer check box, footer.
            this.strip = new Panel { BackColor = SystemColors.Control, Width = Width };
            int y = Gap;
            int right = Width - Gap;
            var buttons = new List<Button>();
            foreach (TaskDialogButton button in this.Controls)
            {
                if (!(button is TaskDialogCommandLink))
                {
                    Button plain = this.NewButton(button);
                    buttons.Add(plain);
                    if (button.Default)
                    {
                        defaultButton = plain;
                    }
                }
            }

            // Only Yes, No and OK are handled, with fixed English captions. The native task dialog
            // the library wraps labels its standard buttons in the system language and also offers
            // Cancel, Retry and Close.
            this.AddStandardButton(buttons, TaskDialogStandardButtons.Yes, TaskDialogResult.Yes, "&Yes");
            this.AddStandardButton(buttons, TaskDialogStandardButtons.No, TaskDialogResult.No, "&No");
            this.AddStandardButton(buttons, TaskDialogStandardButtons.Ok, TaskDialogResult.Ok, "OK");
            for (int i = buttons.Count - 1; i >= 0; i--)
            {
                Button button = buttons[i];
                button.Size = new Size(Math.Max(75, TextRenderer.MeasureText(button.Text, button.Font).Width + 20), 26);
                button.Location = new Point(right - button.Width, y);
                right = button.Left - 8;
                this.strip.Controls.Add(button);
            }

            if (!string.IsNullOrEmpty(this.DetailsExpandedText))
            {
                this.detailsToggle = new Button { Text = this.DetailsCollapsedLabel, Location = new Point(Gap, y) };
                this.detailsToggle.Size = new Size(TextRenderer.MeasureText(this.detailsToggle.Text, f.Font).Width + 30, 26);
                this.detailsToggle.Click += (sender, e) =>
                {
                    this.detailsShown = !this.detailsShown;
                    this.detailsToggle.Text = this.detailsShown ? this.DetailsExpandedLabel : this.DetailsCollapsedLabel;
                    this.detailsToggle.Width = TextRenderer.MeasureText(this.detailsToggle.Text, f.Font).Width + 30;
                    this.Arrange(content);
                };
                this.strip.Controls.Add(this.detailsToggle);
            }

            if (buttons.Count > 0 || this.detailsToggle != null)
            {
                y += 26 + Gap;
            }

            if (!string.IsNullOrEmpty(this.FooterCheckBoxText))
            {
                // The box always starts unticked here, whereas the library lets
                // FooterCheckBoxChecked be set before Show to tick it in advance.
                this.footerCheckBox = new CheckBox { Text = this.FooterCheckBoxText, Location = new Point(Gap, y), AutoSize = true };
                this.strip.Controls.Add(this.footerCheckBox);
                y += this.footerCheckBox.PreferredSize.Height + Gap;
            }

            if (!string.IsNullOrEmpty(this.FooterText))
            {
                int footerX = Gap;
                if (this.FooterIcon.HasValue)
                {
                    this.strip.Controls.Add(NewIcon(this.FooterIcon.Value, Gap, y, 16));
                    footerX += 16 + 8;
                }

                Label footer = NewLabel(this.FooterText, f.Font, Width - footerX - Gap);
                footer.Location = new Point(footerX, y);
                this.strip.Controls.Add(footer);
                y += Math.Max(16, footer.Height) + Gap;
            }

            this.strip.Height = y > Gap ? y : 0;
            f.Controls.Add(this.strip);
            f.AcceptButton = defaultButton ?? (buttons.Count > 0 ? buttons[0] : null);
            f.ActiveControl = (Control)f.AcceptButton;
            this.Arrange(content);
        }

        /// <summary>
        /// Stacks the content controls that have something to show (labels with text, the details
        /// only when expanded) and puts the strip below them.
        /// </summary>
        private void Arrange(List<Control> content)
        {
            int y = Gap;
            foreach (Control control in content)
            {
                bool shown = control == this.details ? this.detailsShown : !(control is Label) || control.Text.Length > 0;
                control.Visible = shown;
                if (shown)
                {
                    control.Top = y;
                    y += control.Height + 8;
                }
            }

            y = Math.Max(y + Gap - 8, this.Icon.HasValue ? 32 + 2 * Gap : 0);
            this.strip.Top = y;
            this.form.ClientSize = new Size(Width, y + this.strip.Height);
        }

        private void AddStandardButton(List<Button> buttons, TaskDialogStandardButtons flag, TaskDialogResult buttonResult, string text)
        {
            if ((this.StandardButtons & flag) != 0)
            {
                Button button = new Button { Text = text };
                button.Click += (sender, e) => this.Close(buttonResult);
                buttons.Add(button);
            }
        }

        private Button NewButton(TaskDialogButton button)
        {
            button.Button = new Button { Name = button.Name, Text = button.Text, Enabled = button.Enabled, BackColor = SystemColors.Control };
            button.Button.Click += (sender, e) => button.RaiseClick();
            return button.Button;
        }

        private static Label NewLabel(string text, Font font, int width)
        {
            return new Label
            {
                Text = text,
                Font = font,
                Size = new Size(width, MeasureHeight(text, font, width))
            };
        }

        private static int MeasureHeight(string text, Font font, int width)
        {
            return TextRenderer.MeasureText(text ?? string.Empty, font, new Size(width, int.MaxValue), TextFormatFlags.WordBreak).Height;
        }

        private static PictureBox NewIcon(TaskDialogStandardIcon icon, int x, int y, int size)
        {
            Icon image = icon == TaskDialogStandardIcon.Error ? SystemIcons.Error
                : icon == TaskDialogStandardIcon.Warning ? SystemIcons.Warning
                : icon == TaskDialogStandardIcon.Shield ? SystemIcons.Shield
                : SystemIcons.Information;
            return new PictureBox
            {
                Image = image.ToBitmap(),
                SizeMode = PictureBoxSizeMode.Zoom,
                Bounds = new Rectangle(x, y, size, size)
            };
        }
    }
}
