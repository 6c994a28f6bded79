/*
 * Declares the single RequestClose event that implementing controls expose to their containers.
 */
using System;

namespace StartComp.UserControls.Base
{
    public interface IRequestCloseControl
    {
        event EventHandler<RequestCloseEventArgs> RequestClose;
    }
}
