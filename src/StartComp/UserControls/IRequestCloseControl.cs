using System;
using StartComp.UserControls.Base;

namespace StartComp.UserControls
{
    /// <summary>
    /// Interface to implement in order to have a notification about closing.
    /// </summary>
    public interface IRequestCloseControl
    {
        /// <summary>
        /// Occurs when the parent must be closed.
        /// </summary>
        event EventHandler<RequestCloseEventArgs> RequestClose;
    }
}
