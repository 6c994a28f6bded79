/*
 * Builds a search field from a borderless text box and a clickable image button, each docked in a
 * child panel on this bordered panel. Events from the inner text box are routed back into this
 * control's own OnTextChanged, OnGotFocus and OnLostFocus overrides, so focus, colors, icon and
 * font are all driven from one place. The active flag, kept by SetActive, chooses the colors and
 * the border that OnPaint draws, and it stays set while any text is entered. Clicking the image
 * while text is present, or pressing Escape, clears the text through Reset. The cue banner is sent
 * straight to the text box's native window.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace StartComp.Controls
{
    public sealed class SearchBox : Panel
    {
        #region Variables
        // subcontrols
        Panel searchTextboxPanel;
        /// <summary>
        /// The inner text box holds the real text; Text, Multiline, the TextChanged event and the
        /// cue banner all act on it rather than on the panel.
        /// </summary>
        TextBox searchTextbox;
        Panel searchImagePanel;
        /// <summary>
        /// Works as the clear button; the mouse handlers switch its BackColor between the normal,
        /// hover and pressed colors.
        /// </summary>
        PictureBox searchImage;
        // state
        bool active = false; // indicates if usercontrol has been selected in the UI
        /// <summary>
        /// Sent as the wParam of the cue banner message; true asks the text box to keep the cue
        /// visible while it has focus.
        /// </summary>
        bool showCueFocused = false;
        string cueBannerText = string.Empty;
        // colors
        Color normalButtonColor = Color.Empty;
        Color hoverButtonColor = SystemColors.GradientInactiveCaption; // prelit is paler ...
        Color pressedButtonColor = SystemColors.GradientActiveCaption; // ... than pressed
        Color activeBackColor = Color.White;
        Color activeForeColor = Color.Black;
        Color inactiveBackColor = SystemColors.InactiveBorder;
        Color inactiveForeColor = SystemColors.InactiveCaptionText;
        #endregion

        #region Constructors
        public SearchBox()
            : base()
        {
            // CreateControls must run first, because assigning BackColor and ForeColor fires
            // OnBackColorChanged and OnForeColorChanged, and both copy the color to searchTextbox.
            CreateControls();
            // Starts in the inactive colors to match active being false; this replaces the window
            // color set at the end of CreateControls.
            this.BackColor = InactiveBackColor;
            this.ForeColor = InactiveForeColor;
        }
        #endregion

        #region Events
        /// <summary>
        /// Handlers are attached to the inner text box's event, so sender is the TextBox and the
        /// event fires on every change to its text, including the clear done by Reset.
        /// </summary>
        public event EventHandler TextChanged
        {
            add { searchTextbox.TextChanged += value; }
            remove { searchTextbox.TextChanged -= value; }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Hides Control.Text so that reads and writes go to the inner text box; setting it raises
        /// the text box's TextChanged and so updates the icon and the font.
        /// </summary>
        public new String Text
        {
            get { return searchTextbox.Text; }
            set { searchTextbox.Text = value; }
        }

        /// <summary>
        /// Read-only; the inner box is created single-line and nothing here changes that.
        /// </summary>
        public Boolean Multiline
        {
            get { return searchTextbox.Multiline; }
        }

        public Color NormalButtonColor
        {
            get { return normalButtonColor; }
            set { normalButtonColor = value; }
        }

        public Color HoverButtonColor
        {
            get { return hoverButtonColor; }
            set { hoverButtonColor = value; }
        }

        public Color PressedButtonColor
        {
            get { return pressedButtonColor; }
            set { pressedButtonColor = value; }
        }

        public Color ActiveForeColor
        {
            get { return activeForeColor; }
            set { activeForeColor = value; }
        }

        public Color ActiveBackColor
        {
            get { return activeBackColor; }
            set { activeBackColor = value; }
        }

        public Color InactiveForeColor
        {
            get { return inactiveForeColor; }
            set { inactiveForeColor = value; }
        }

        public Color InactiveBackColor
        {
            get { return inactiveBackColor; }
            set { inactiveBackColor = value; }
        }

        /// <summary>
        /// The new text is sent to the native control at once; SetCueText reads
        /// searchTextbox.Handle, which creates the window handle if it does not exist yet.
        /// </summary>
        public String CueBannerText
        {
            get { return cueBannerText; }
            set
            {
                cueBannerText = value;
                SetCueText();
            }
        }

        /// <summary>
        /// Resends the current cue text with the new flag, because the flag only takes effect
        /// through that message.
        /// </summary>
        public Boolean ShowCueFocused
        {
            get { return showCueFocused; }
            set
            {
                showCueFocused = value;
                SetCueText();
            }
        }

        /// <summary>
        /// Read when the native window is created, so a change to these flags affects only handles
        /// created after it.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams p = base.CreateParams;
                p.Style &= ~0x00800000; // remove WS_BORDER
                p.ExStyle |= 0x00010000; // add WS_EX_STATICEDGE
                p.ExStyle &= ~0x00000200; // remove WS_EX_CLIENTEDGE
                return p;
            }
        }

        private Boolean TextEntered
        {
            // Null and empty both count as no text; this one test decides the icon, the font, the
            // button highlighting and whether the box may turn inactive.
            get { return !String.IsNullOrEmpty(searchTextbox.Text); }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Does nothing when the box is already empty. Otherwise it clears the highlight and the
        /// text, which through OnTextChanged restores the inactive icon and italic font, and then
        /// calls OnLostFocus, which deactivates the box only if the text box does not hold focus.
        /// </summary>
        public void Reset()
        {
            if (TextEntered)
            {
                searchImage.BackColor = NormalButtonColor;
                searchTextbox.ResetText();
                OnLostFocus(EventArgs.Empty);
            }
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Handlers are removed with new delegate instances; this works because delegates compare
        /// equal by target and method.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (searchTextbox != null)
                {
                    searchTextbox.LostFocus -= new EventHandler(SearchTextLostFocus);
                    searchTextbox.GotFocus -= new EventHandler(SearchTextGotFocus);
                    searchTextbox.TextChanged -= new EventHandler(SearchTextTextChanged);
                    searchTextbox.KeyUp -= new KeyEventHandler(SearchTextKeyUp);
                    searchTextbox.Dispose(); searchTextbox = null;
                }
                if (searchImage != null)
                {
                    searchImage.MouseUp -= new MouseEventHandler(SearchImageMouseUp);
                    searchImage.MouseDown -= new MouseEventHandler(SearchImageMouseDown);
                    searchImage.MouseMove -= new MouseEventHandler(SearchImageMouseMove);
                    searchImage.Click -= new EventHandler(SearchImageClick);
                    searchImage.Dispose(); searchImage = null;
                }
                // The two child panels are disposed here, as clearing Controls only detaches them.
                searchImagePanel.Dispose();
                searchTextboxPanel.Dispose();
                this.Controls.Clear();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Focus given to the panel is passed straight on to the inner text box; the panel's
        /// LostFocus that follows is then ignored by OnLostFocus, because the text box is focused.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            SetActive(true);
            searchTextbox.Focus();
        }

        /// <summary>
        /// Runs both for the panel itself and, through SearchTextLostFocus, for the text box. The
        /// early return keeps the box active while focus only moves between the panel and its text
        /// box.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            if (searchTextbox.Focused)
                return;
            // SetActive still forces the active look while text is present, so only an empty box
            // turns inactive here.
            SetActive(false);
            base.OnLostFocus(e);
        }

        protected override void OnClick(EventArgs e)
        {
            this.Select();
            base.OnClick(e);
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            searchTextbox.ForeColor = this.ForeColor;
            base.OnForeColorChanged(e);
        }

        /// <summary>
        /// Keeps the inner text box in the panel's colors, so SetActive only has to set this
        /// control's colors.
        /// </summary>
        protected override void OnBackColorChanged(EventArgs e)
        {
            searchTextbox.BackColor = this.BackColor;
            base.OnBackColorChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The one-pixel border is drawn on the client rectangle; the Padding of 1 set in
            // CreateControls keeps the child panels from covering it.
            if (active) // paint border of selected usercontrol
                ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, Color.FromArgb(0, 128, 192), ButtonBorderStyle.Solid);
            else // paint border of unselected usercontrol
                ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, Color.FromArgb(130, 135, 144), ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// Reached through SearchTextTextChanged whenever the inner text changes. Example: typing a
        /// first character makes TextEntered true, so the active icon and a regular font replace
        /// the inactive icon and italics; deleting the last character reverses both.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            // Each resource read is a new bitmap, so the one it replaces is released.
            Image previousImage = searchImage.Image;
            searchImage.Image = TextEntered ? Properties.Resources._24_searchActive : Properties.Resources._24_searchInactive;
            previousImage.Dispose();
            // Each change builds a new Font from the current one, keeping the family and size and
            // switching only the style.
            searchTextbox.Font = TextEntered ? new Font(searchTextbox.Font, FontStyle.Regular) : new Font(searchTextbox.Font, FontStyle.Italic);
            base.OnTextChanged(e);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// The fill panel is added first, at index 0, so the right-docked image panel is laid out
        /// before it and the text panel takes the width that is left. The sizes add up: 22 for the
        /// image, plus 126 for the text panel, plus 1 padding on each side gives 150, and 18 plus 2
        /// gives the height of 20.
        /// </summary>
        private void CreateControls()
        {
            searchImagePanel = new Panel();
            searchTextboxPanel = new Panel();
            searchImage = new PictureBox();
            searchTextbox = new TextBox();

            ((System.ComponentModel.ISupportInitialize)(searchImage)).BeginInit();
            // Layout is suspended while the children and docking are set up, then resumed and run
            // once at the end.
            this.SuspendLayout();

            // 
            // searchImagePanel
            // 
            this.searchImagePanel.Controls.Add(this.searchImage);
            this.searchImagePanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.searchImagePanel.Name = "searchImagePanel";
            this.searchImagePanel.Size = new System.Drawing.Size(22, 18);

            // 
            // searchTextboxPanel
            // 
            this.searchTextboxPanel.Controls.Add(this.searchTextbox);
            this.searchTextboxPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.searchTextboxPanel.Name = "searchTextboxPanel";
            // Moves the text 1 pixel right and 2 pixels down inside the borderless box.
            this.searchTextboxPanel.Padding = new System.Windows.Forms.Padding(1, 2, 0, 0);
            this.searchTextboxPanel.Size = new System.Drawing.Size(126, 18);

            // 
            // searchImage
            // 
            this.searchImage.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.searchImage.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.searchImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.searchImage.Image = Properties.Resources._24_searchInactive;
            this.searchImage.Name = "searchImage";
            this.searchImage.Size = new System.Drawing.Size(22, 18);
            this.searchImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.searchImage.TabStop = false;
            this.searchImage.Click += new System.EventHandler(SearchImageClick);
            this.searchImage.MouseMove += new System.Windows.Forms.MouseEventHandler(SearchImageMouseMove);
            this.searchImage.MouseDown += new System.Windows.Forms.MouseEventHandler(SearchImageMouseDown);
            this.searchImage.MouseUp += new System.Windows.Forms.MouseEventHandler(SearchImageMouseUp);

            // 
            // searchTextbox
            // 
            this.searchTextbox.BackColor = this.BackColor;
            this.searchTextbox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.searchTextbox.Dock = System.Windows.Forms.DockStyle.Fill;
            // Starts in italics because the box starts empty; OnTextChanged switches the style
            // from then on.
            this.searchTextbox.Font = new Font("Segoe UI", 9.25F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
            this.searchTextbox.Name = "searchTextbox";
            this.searchTextbox.Size = new System.Drawing.Size(125, 18);
            this.searchTextbox.TabStop = false;
            this.searchTextbox.TextChanged += new System.EventHandler(SearchTextTextChanged);
            this.searchTextbox.GotFocus += new System.EventHandler(SearchTextGotFocus);
            this.searchTextbox.LostFocus += new System.EventHandler(SearchTextLostFocus);
            this.searchTextbox.KeyUp += new System.Windows.Forms.KeyEventHandler(SearchTextKeyUp);

            // 
            // SearchBox
            // 
            this.BackColor = SystemColors.Window;
            this.Controls.Add(this.searchTextboxPanel);
            this.Controls.Add(this.searchImagePanel);
            this.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Size = new System.Drawing.Size(150, 20);

            ((System.ComponentModel.ISupportInitialize)(searchImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Example: with "abc" entered, SetActive(false) is turned into true, so the box keeps its
        /// active colors after losing focus. Assigning the colors passes them on to the text box
        /// through the color-changed overrides.
        /// </summary>
        private void SetActive(Boolean value)
        {
            if (TextEntered)
                value = true;
            // Returns without touching the colors when the state is unchanged, so repeated focus
            // events do not reassign them.
            if (active == value)
                return;

            this.BackColor = value ? ActiveBackColor : InactiveBackColor;
            this.ForeColor = value ? ActiveForeColor : InactiveForeColor;

            active = value;
        }

        /// <summary>
        /// Capturing the mouse on entry keeps MouseMove arriving after the pointer leaves the
        /// image, which is how the outside case is detected; once outside, capture is released and
        /// the highlight cleared.
        /// </summary>
        private void SearchImageMouseMove(object sender, MouseEventArgs e)
        {
            if (e.X < 0 || e.X > searchImage.Width || e.Y < 0 || e.Y > searchImage.Height)
            {
                // release capture
                NativeMethods.ReleaseCapture();
                searchImage.BackColor = NormalButtonColor;
            }
            else
            {
                // capture
                NativeMethods.SetCapture(searchImage.Handle);
                // Hover shows only when there is text to clear, and it does not overwrite the
                // pressed color while the button is held.
                if (TextEntered && searchImage.BackColor != PressedButtonColor)
                    searchImage.BackColor = HoverButtonColor;
            }
        }

        /// <summary>
        /// Like hover, the pressed look appears only when there is text to clear.
        /// </summary>
        private void SearchImageMouseDown(object sender, MouseEventArgs e)
        {
            if (TextEntered)
                searchImage.BackColor = PressedButtonColor;
        }

        private void SearchImageMouseUp(object sender, MouseEventArgs e)
        {
            searchImage.BackColor = NormalButtonColor;
        }

        /// <summary>
        /// Reset itself ignores clicks on an empty box.
        /// </summary>
        private void SearchImageClick(object sender, EventArgs e)
        {
            Reset();
        }

        /// <summary>
        /// Passes the inner event on to OnTextChanged, which updates the icon and font and then
        /// raises this control's own TextChanged.
        /// </summary>
        private void SearchTextTextChanged(object sender, EventArgs e)
        {
            OnTextChanged(e);
        }

        private void SearchTextLostFocus(object sender, EventArgs e)
        {
            OnLostFocus(e);
        }

        private void SearchTextGotFocus(object sender, EventArgs e)
        {
            OnGotFocus(e);
        }

        /// <summary>
        /// Escape clears the text and moves selection to the parent, so the box loses focus and,
        /// now empty, turns inactive.
        /// </summary>
        private void SearchTextKeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                Reset();
                this.Parent.Select();
            }
        }

        private void SetCueText()
        {
            // EM_SETCUEBANNER shows cueBannerText as a hint while the text box is empty; a wParam
            // of 1 keeps it visible while the box is focused.
            NativeMethods.SendMessage(searchTextbox.Handle, NativeMethods.EM_SETCUEBANNER,
                new IntPtr(ShowCueFocused ? 1 : 0), cueBannerText);
        }
        #endregion
    }
}
