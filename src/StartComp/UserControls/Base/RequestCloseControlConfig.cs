/*
 * Settings holder read by RequestCloseControl.SetupControl: a visibility flag and a caption for
 * each of the four footer buttons, plus the dock style applied to the control. With the defaults,
 * every button is hidden with empty text and the control docks to Fill. A subclass that only
 * creates an instance therefore gets an empty footer spanning its parent. Properties are plain get
 * and set pairs with no validation, so values take effect only when the control loads and reads
 * them.
 */
using System.Windows.Forms;

namespace StartComp.UserControls.Base
{
    public sealed class RequestCloseControlConfig
    {
        #region Fields

        /// <summary>
        /// All four flags default to false, so each button has to be switched on explicitly to
        /// appear.
        /// </summary>
        private bool isFooterLeftLeftVisible;
        private bool isFooterLeftRightVisible;
        private bool isFooterRightLeftVisible;
        private bool isFooterRightRightVisible;
        /// <summary>
        /// Captions start as empty strings, but the setters store whatever value they are given,
        /// null included.
        /// </summary>
        private string footerLeftLeftText = string.Empty;
        private string footerLeftRightText = string.Empty;
        private string footerRightLeftText = string.Empty;
        private string footerRightRightText = string.Empty;
        /// <summary>
        /// Copied to RequestCloseControl.Dock during load; later changes here do not reach an
        /// already loaded control.
        /// </summary>
        private DockStyle controlDockStyle = DockStyle.Fill;

        #endregion

        #region Properties

        public bool IsFooterLeftLeftVisible
        {
            get { return isFooterLeftLeftVisible; }
            set { isFooterLeftLeftVisible = value; }
        }

        public bool IsFooterLeftRightVisible
        {
            get { return isFooterLeftRightVisible; }
            set { isFooterLeftRightVisible = value; }
        }

        public bool IsFooterRightLeftVisible
        {
            get { return isFooterRightLeftVisible; }
            set { isFooterRightLeftVisible = value; }
        }

        public bool IsFooterRightRightVisible
        {
            get { return isFooterRightRightVisible; }
            set { isFooterRightRightVisible = value; }
        }

        public string FooterLeftLeftText
        {
            get { return footerLeftLeftText; }
            set { footerLeftLeftText = value; }
        }

        public string FooterLeftRightText
        {
            get { return footerLeftRightText; }
            set { footerLeftRightText = value; }
        }

        public string FooterRightLeftText
        {
            get { return footerRightLeftText; }
            set { footerRightLeftText = value; }
        }

        public string FooterRightRightText
        {
            get { return footerRightRightText; }
            set { footerRightRightText = value; }
        }

        public DockStyle ControlDockStyle
        {
            get { return controlDockStyle; }
            set { controlDockStyle = value; }
        }

        #endregion
    }
}
