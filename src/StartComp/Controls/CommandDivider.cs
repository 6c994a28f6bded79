using System.Windows.Forms;
using System.Drawing;
using System;

namespace StartComp.Controls
{
    /// <summary>
    /// Class for the diving line between two CommandLinks in CommandPane.
    /// </summary>
    public sealed class CommandDivider : Control
    {
        /// <summary>
        /// First Label for the 3D-Effect.
        /// </summary>
        private Label upperLabel;
        /// <summary>
        /// Second Label for the 3D-Effect. 
        /// </summary>
        private Label lowerLabel;

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandDivider"/> class.
        /// </summary>
        /// <param name="width">The width.</param>
        public CommandDivider(int width)
        {
            // The divider is drawn by two 1-pixel-high labels at y 0 and 1, the darker one above
            // the lighter one, which gives the groove look. They cover the control's top, so mouse
            // events reach the labels rather than the divider.
            this.TabStop = false;
            this.upperLabel = new Label();
            this.upperLabel.BackColor = Color.FromArgb(125, 162, 206);
            this.upperLabel.Location = new Point(0, 0);
            this.upperLabel.Size = new Size(width, 1);
            this.upperLabel.TabIndex = 0;
            // The label handlers forward enter and leave to the divider's own OnMouseEnter and
            // OnMouseLeave, so subscribers on the divider still get these events.
            this.upperLabel.MouseEnter += new EventHandler(UpperLabelMouseEnter);
            this.upperLabel.MouseLeave += new EventHandler(UpperLabelMouseLeave);
            this.lowerLabel = new Label();
            this.lowerLabel.BackColor = Color.FromArgb(211, 225, 239);
            this.lowerLabel.Location = new Point(0, 1);
            this.lowerLabel.Size = new Size(width, 1);
            this.lowerLabel.TabIndex = 0;
            this.lowerLabel.MouseEnter += new EventHandler(LowerLabelMouseEnter);
            this.lowerLabel.MouseLeave += new EventHandler(LowerLabelMouseLeave);
            this.Controls.Add(this.upperLabel);
            this.Controls.Add(this.lowerLabel);
        }

        /// <summary>
        /// Calls the inherited OnMouseEnter.
        /// </summary>
        /// <param name="e">Handle e to pass to OnMouseEnter.</param>
        protected override void OnMouseEnter(EventArgs e)
        {
            // Only forwards to the base; the label handlers call this, so the event is raised with
            // the divider as sender.
            base.OnMouseEnter(e);
        }

        /// <summary>
        /// Calls the inherited OnMouseLeave.
        /// </summary>
        /// <param name="e">Handle e to pass to OnMouseLeave.</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Dispose all CommandDivider-related objects only.
        /// </summary>
        /// <param name="disposing">Whether this is being called from an explicit
        ///  Dispose() (true) or a destructor (false).</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.upperLabel != null)
                {
                    // Handlers are detached before the labels are disposed. Detaching with new
                    // delegate instances works because delegates to the same method and target
                    // compare equal.
                    this.upperLabel.MouseEnter -= new EventHandler(UpperLabelMouseEnter);
                    this.upperLabel.MouseLeave -= new EventHandler(UpperLabelMouseLeave);
                    this.upperLabel.Dispose();
                    this.upperLabel = null; 
                }
                if (this.lowerLabel != null)
                {
                    this.lowerLabel.MouseEnter -= new EventHandler(LowerLabelMouseEnter);
                    this.lowerLabel.MouseLeave -= new EventHandler(LowerLabelMouseLeave);
                    this.lowerLabel.Dispose();
                    this.lowerLabel = null;
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Resizes the children of the OnSizeChanged method.
        /// </summary>
        /// <param name="e">Handle e to pass to OnSizeChanged.</param>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // Both labels track the control's width, so a width set from outside stretches the
            // lines too. CommandPane sets that width on every paint.
            this.upperLabel.Width = this.Width;
            this.lowerLabel.Width = this.Width;
        }

        #region Event Handler...
        /// <summary>
        /// Label.MouseEnter eventhandler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void UpperLabelMouseEnter(object sender, EventArgs e)
        {
            this.OnMouseEnter(e);
        }

        /// <summary>
        /// Label.MouseLeave eventhandler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void UpperLabelMouseLeave(object sender, EventArgs e)
        {
            this.OnMouseLeave(e);
        }

        /// <summary>
        /// Label.MouseEnter eventhandler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void LowerLabelMouseEnter(object sender, EventArgs e)
        {
            this.OnMouseEnter(e);
        }

        /// <summary>
        /// Label.MouseLeave eventhandler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void LowerLabelMouseLeave(object sender, EventArgs e)
        {
            this.OnMouseLeave(e);
        }

        #endregion
    }
}
