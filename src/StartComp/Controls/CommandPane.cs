using System;
using System.Drawing;
using System.Windows.Forms;
using LinkArea = System.Windows.Forms.LinkArea;
using AccessibleRole = System.Windows.Forms.AccessibleRole;
using LinkLabel = System.Windows.Forms.LinkLabel;
using Control = System.Windows.Forms.Control;

using StartComp.Tools;

namespace StartComp.Controls
{
    /// <summary>
    /// Panel hosting the CommandLinks and CommandDividers.
    /// </summary>
    public sealed class CommandPane : Panel
    {
        #region fields...
        /// <summary>
        /// Padding between CommandLinks and CommandDividers.
        /// </summary>
        private const int DistBetweenCtrls = 2;
        /// <summary>
        /// Width of the CommandLinks.
        /// </summary>
        private const int CommandLinkWidth = 150;   
        /// <summary>
        /// Height of the CommandLinks.
        /// </summary>
        private const int CommandLinkHeight = 42;
        /// <summary>
        /// Width of the CommandDividers.
        /// </summary>
        private const int CommandDividerWidth = 150;
        /// <summary>
        /// Height of the CommandDividers.
        /// </summary>
        private const int CommandDividerHeight = 4;

        /// <summary>
        /// Count member to remind of commandLinks.
        /// </summary>
        private int commandLinkCount;
        /// <summary>
        /// Count member to remis of commandDividers.
        /// </summary>
        private int commandDividerCount;

        /// <summary>
        /// Panel which is overlayed upon this CommandPane.
        /// </summary>
        private TransparentPanel overlayPanel;
        #endregion

        #region constructors...
        /// <summary>
        /// Initializes a new instance of the <see cref="CommandPane"/> class.
        /// </summary>
        public CommandPane()
        {
            // Double buffering reduces flicker when the children are resized during painting.
            this.DoubleBuffered = true;
            this.TabStop = false;
        }
        #endregion

        #region public methods...
        /// <summary>
        /// Public method to create CommandLinks and add them to the CommandPane.
        /// </summary>
        /// <param name="guid">The GUID.</param>
        /// <param name="clickHandler">The click handler.</param>
        public void AddCmdLnk(Guid guid, EventHandler clickHandler)
        {
            // The count is raised only after the link is created, because CreateCmdLnk places the
            // new link below the ones already counted.
            this.Controls.Add(CreateCmdLnk(guid, clickHandler));
            this.commandLinkCount++;
        }

        /// <summary>
        /// Public method to create UserData CommandLinks and add them to the CommandPane.
        /// </summary>
        /// <param name="guid">The GUID.</param>
        /// <param name="name">The name.</param>
        /// <param name="image">The image.</param>
        /// <param name="clickHandler">The click handler.</param>
        public void AddUsrCmdLnk(Guid guid, string name, Bitmap image, EventHandler clickHandler)
        {
            this.Controls.Add(CreateUsrCmdLnk(guid, name, image, clickHandler));
            this.commandLinkCount++;
        }

        /// <summary>
        /// Public method to create CommandDividers and add them to the CommandPane.
        /// </summary>
        public void AddDivider()
        {
            // As with links, the divider's position comes from the counts taken before this one is
            // added.
            this.Controls.Add(CreateDivider());
            this.commandDividerCount++;
        }

        /// <summary>
        /// Clears the commandLinkCount, commandDividerCount and all Controls from the CommandPane.
        /// </summary>
        public void Clear()
        {
            // Resetting both counts makes the next added control start at the top again.
            this.commandLinkCount = 0;
            this.commandDividerCount = 0;
            // Walking from the end keeps the index valid if a disposed child leaves the collection
            // during the loop.
            for (int i = this.Controls.Count - 1; i >= 0; i--)
            {
                Control control = this.Controls[i];

                control.Dispose();
                control = null;
            }
            this.Controls.Clear();
        }

        /// <summary>
        /// Shows the overlay.
        /// </summary>
        public void ShowOverlay()
        {
            // Repeated calls create no second overlay. The overlay is a sibling on the parent, so
            // Parent must be set.
            if (this.overlayPanel == null)
            {
                this.overlayPanel = CreateOverlayPanel(this.Parent);
            }
        }

        /// <summary>
        /// Hides the overlay.
        /// </summary>
        public void HideOverlay()
        {
            if (this.overlayPanel != null)
            {
                this.overlayPanel.SendToBack();
                this.overlayPanel.Dispose();
                // Clearing the field lets the next ShowOverlay create a new panel.
                this.overlayPanel = null;
            }
        }
        #endregion

        #region Base-Class Overrides...
        /// <summary>
        /// Visibility hook for the vertical scroll bar.
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            // WM_PAINT
            if (m.Msg == 0x00F)
            {
                // Widths are corrected before each paint because the room left for the children
                // depends on whether the vertical scroll bar is visible.
                FixChildControlsWidth();
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Dispose all CommandPane-related objects.
        /// </summary>
        /// <param name="disposing">Whether this is being called from an explicit
        ///  Dispose() (true) or a destructor (false).</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                for (int i = this.Controls.Count - 1; i >= 0; i--)
                {
                    Control control = this.Controls[i];

                    control.Dispose();
                    control = null;

                }
                this.Controls.Clear();
            }

            base.Dispose(disposing);
        }


        /// <summary>
        /// Calls the inherited OnMouseEnter.
        /// </summary>
        /// <param name="e">Handle e to pass to OnMouseEnter.</param>
        protected override void OnMouseEnter(EventArgs e)
        {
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
        #endregion

        #region private methods...
        /// <summary>
        /// Creates the CommandLinks.
        /// </summary>
        /// <param name="guid">The GUID.</param>
        /// <param name="clickHandler">The click handler.</param>
        /// <returns></returns>
        private CommandLink CreateCmdLnk(Guid guid, EventHandler clickHandler)
        {
            CommandLink commandLink = new CommandLink();
            commandLink.FlatStyle = FlatStyle.System;
            // Vertical offset = n*2 + n*CalcHeight(42) + 2 + d*4, with n links and d dividers
            // already added. For example, with 2 links, 1 divider and a link height of 42: 4 + 84
            // + 2 + 4 = 94.
            commandLink.Location = new Point(3, this.commandLinkCount * DistBetweenCtrls + this.commandLinkCount * DpiHlp.CalcHeight(CommandLinkHeight) + 2 + this.commandDividerCount * CommandDividerHeight);
            commandLink.Image = Data.Base.RepositoryInfo.RepositoryImage(guid);
            commandLink.Text = Data.Base.RepositoryInfo.RepositoryText(guid);
            commandLink.Name = Data.Base.RepositoryInfo.RepositoryText(guid);
            commandLink.Size = new System.Drawing.Size(CommandLinkWidth, DpiHlp.CalcHeight(CommandLinkHeight));
            commandLink.TabIndex = 0;
            commandLink.TabStop = false;
            commandLink.UseVisualStyleBackColor = true;
            // Tag holds the Guid itself; user links store a string instead, so readers of Tag must
            // tell the two apart by type.
            commandLink.Tag = guid;
			commandLink.ClickHandler += clickHandler;

            return commandLink;
        }

        /// <summary>
        /// Creates CommandLinks for usercreated CommandLinks. Because they must handled
				/// specially and the retrieval of the Data.Base.RepositoryInfo fails.
        /// </summary>
        /// <param name="guid">The GUID.</param>
        /// <param name="name">The name.</param>
        /// <param name="image">The image.</param>
        /// <param name="clickHandler">The click handler.</param>
        /// <returns></returns>
        private CommandLink CreateUsrCmdLnk(Guid guid, string name, Bitmap image, EventHandler clickHandler)
        {
            CommandLink commandLink = new CommandLink();
            commandLink.FlatStyle = FlatStyle.System;
            commandLink.Location = new Point(3, this.commandLinkCount * DistBetweenCtrls + this.commandLinkCount * DpiHlp.CalcHeight(CommandLinkHeight) + 2 + this.commandDividerCount * CommandDividerHeight);
            commandLink.Image = image;
            commandLink.Text = name;
            commandLink.Name = name;
            commandLink.Size = new System.Drawing.Size(CommandLinkWidth, DpiHlp.CalcHeight(CommandLinkHeight));
            commandLink.TabIndex = 0;
            commandLink.TabStop = false;
            commandLink.UseVisualStyleBackColor = true;
            // Unlike CreateCmdLnk, Tag here is a string made of a fixed prefix, a backslash and
            // the guid, not a Guid value.
            commandLink.Tag = Data.Base.RepositoryInfo.Custom + "\\" + guid;
			commandLink.ClickHandler += clickHandler;

            return commandLink;
        }

        /// <summary>
        /// Creates the CommandDividers.
        /// </summary>
        /// <returns></returns>
        private CommandDivider CreateDivider()
        {
            CommandDivider commandDivider = new CommandDivider(CommandDividerWidth);
            // Dividers advance the layout by CommandDividerHeight (4) though they are only 2
            // pixels tall, and add no DistBetweenCtrls.
            commandDivider.Location = new Point(3, this.commandLinkCount * DistBetweenCtrls + this.commandLinkCount * DpiHlp.CalcHeight(CommandLinkHeight) + 2 + this.commandDividerCount * CommandDividerHeight);
            commandDivider.Size = new System.Drawing.Size(CommandDividerWidth, 2);

            return commandDivider;
        }


        /// <summary>
        /// Resize the CommandLink and CommandDivider to a valid Width.
        /// </summary>
        private void FixChildControlsWidth()
        {
            int width;
            if (ScrollBarInfo.IsScrollBarVisible(Handle, NativeMethods.OBJID.OBJID_VSCROLL))
            {
                // Children get the pane width minus 8 pixels of margin, minus the scroll bar when
                // visible: a pane 170 wide with no scroll bar gives 162. This overrides the fixed
                // widths set at creation.
                width = Width - 8 - SystemInformation.VerticalScrollBarWidth;
            }
            else
            {
                width = Width - 8;
            }

            foreach (Control control in Controls)
                control.Width = width;

        }

        /// <summary>
        /// Creates an Overlay Panel.
        /// </summary>
        /// <param name="parentPanel">The parent panel.</param>
        /// <returns></returns>
        private TransparentPanel CreateOverlayPanel(Control parentPanel)
        {
            TransparentPanel panel = new TransparentPanel(50, Color.Gray, this);
            // Bounds are copied once from the pane, so the overlay does not follow later changes
            // to its size or position.
            panel.Width = this.Width;
            panel.Height = this.Height;
            panel.Top = this.Top;
            panel.Left = this.Left;
            panel.Parent = parentPanel;
            // BringToFront places the overlay above the pane among the parent's children so it
            // covers it.
            panel.BringToFront();

            return panel;
        }
        #endregion
    }
}
