using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

namespace StartComp.Controls
{
    /// <summary>
    /// Class for the Actions including ShieldIcon, NoteText and Checkmark.
		/// Parent CommandPane.
    /// </summary>
    public sealed class CommandLink : Button
    {
        #region private member...
        /// <summary>
        /// ShieldIcon boolean member to remind of ShieldIcon.
        /// </summary>
        private bool shieldIconDisplayed;
        /// <summary>
        /// Checkmark Image.
        /// </summary>
        private Bitmap image;
        /// <summary>
        /// EventHandler for clicks.
        /// </summary>
        private EventHandler clickHandler;
        #endregion

        #region Constructor...
        /// <summary>
        /// Initializes a new instance of the <see cref="CommandLink"/> class.
        /// </summary>
        public CommandLink()
        {
            // System flat style lets the native button draw itself, which the command link and
            // split button styles from CreateParams rely on.
            this.FlatStyle = FlatStyle.System;
        }
        #endregion

        #region Custom Events...
        /// <summary>
        /// Adds or removes the click eventhandler in CommandLinks.
        /// </summary>
        public event EventHandler ClickHandler
        {
            add { this.clickHandler += value; }
            remove { this.clickHandler -= value; }
        }
        #endregion

        #region Properties...
        /// <summary>
        /// Gets or sets the NoteText property.
        /// </summary>
        public string NoteText
        {
            get { return GetNote(); }
            set { SetNote(value); }
        }
        /// <summary>
        /// Gets or sets the ShieldIcon property.
        /// </summary>
        public bool ShieldIcon
        {
            get { return shieldIconDisplayed; }
            set
            {
                this.shieldIconDisplayed = value;
                SetShieldIcon();
            }
        }
        /// <summary>
        /// Gets or sets the image.
        /// </summary>
        /// <value>The image.</value>
        public Bitmap Image
        {
            get { return image; }
            set
            {
                this.image = value;
                // The shield is switched off whenever the image is assigned, before the new image
                // is sent.
                ShieldIcon = false;
                SetImage();
            }
        } 
        #endregion

        #region Base-Class Overrides...
        /// <summary>
        /// DefaultSize of the CommandLink.
        /// </summary>
        protected override Size DefaultSize
        {
            get { return new Size(180, 60); }
        }
        /// <summary>
        /// CreateParams of the CommandLink.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // These style bits are read when the window handle is created; changing them later
                // has no effect until the handle is recreated.
                cp.Style = cp.Style | Tools.Button.BS_SPLITBUTTON | Tools.Button.BS_COMMANDLINK;
                return cp;
            }
        }
        #endregion

        #region Event Hooking(Overrides)...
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

        /// <summary>
        /// Calls a click if a handler is registered.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
        {
            // The registered handler runs before the parent takes focus, and only when a handler
            // exists; the Click event from the base call is raised in every case. Parent must be
            // set when a handler is registered.
            if (this.clickHandler != null)
            {
                this.clickHandler(this, e);
                this.Parent.Focus();
            }

            base.OnClick(e);
        }

        /// <summary>
        /// Dispose all CommandLink-related objects only.
        /// </summary>
        /// <param name="disposing">Whether this is being called from an explicit
        ///  Dispose() (true) or a destructor (false).</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.Image != null)
                {
                    this.Image.Dispose();
                    this.Image = null;
                }
                this.clickHandler = null;
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Private Methods...
        /// <summary>
        /// Gets the note.
        /// </summary>
        /// <returns></returns>
        private string GetNote()
        {
            // Reading Handle creates the window handle if it does not exist yet. The reported
            // length excludes the terminating null, so one is added: a 4-character note gets a
            // 5-character buffer.
            IntPtr lenp = NativeMethods.SendMessage(Handle, Tools.Button.BCM_GETNOTELENGTH, IntPtr.Zero, IntPtr.Zero);
            int textLen = (int)lenp + 1;

            StringBuilder sb = new StringBuilder(textLen);
            NativeMethods.SendMessage(Handle, Tools.Button.BCM_GETNOTE, ref textLen, sb);

            return sb.ToString();
        }

        /// <summary>
        /// Sets the note.
        /// </summary>
        /// <param name="text">The text.</param>
        private void SetNote(string text)
        {
            // Uses Handle, so the window is created on first use if needed.
            NativeMethods.SendMessage(Handle, Tools.Button.BCM_SETNOTE, 0, text);
        }
        /// <summary>
        /// Sets the shield icon.
        /// </summary>
        private void SetShieldIcon()
        {
            NativeMethods.SendMessage(Handle, Tools.Button.BCM_SETSHIELD, IntPtr.Zero, ShieldIcon == true ? new IntPtr(1) : IntPtr.Zero);
        }

        /// <summary>
        /// Sets the image.
        /// </summary>
        private void SetImage()
        {
            // The argument 1 selects an icon image, so the bitmap is converted to an icon handle;
            // a null image sends zero and removes the picture. The button does not own the icon,
            // so the one it hands back is destroyed here; Dispose sends zero for the last one.
            int previousIcon = NativeMethods.SendMessage(Handle, Tools.Button.BM_SETIMAGE, 1, (int)(image != null ? image.GetHicon() : IntPtr.Zero));
            if (previousIcon != 0)
            {
                NativeMethods.DestroyIcon(new IntPtr(previousIcon));
            }
        }
        #endregion
    } 
}
