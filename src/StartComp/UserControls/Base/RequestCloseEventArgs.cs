using System;
using System.Windows.Forms;

namespace StartComp.UserControls.Base
{
    /// <summary>
    /// Immutable event data for RequestClose: the control asking to close and the DialogResult it
    /// reports, both fixed at construction.
    /// </summary>
    public sealed class RequestCloseEventArgs : EventArgs
    {
        #region Fields

        private readonly RequestCloseControl closeControl;


        private readonly DialogResult closeResult;

        #endregion

        #region Constructors

        /// <summary>
        /// Neither argument is checked, so a null control is stored as given.
        /// </summary>
        public RequestCloseEventArgs(RequestCloseControl closeControl, DialogResult closeResult)
        {
            this.closeControl = closeControl;
            this.closeResult = closeResult;
        }

        #endregion

        #region Properties

        public RequestCloseControl CloseControl
        {
            get { return closeControl; }
        }


        public DialogResult CloseResult
        {
            get { return closeResult; }
        }

        #endregion
    }
}
