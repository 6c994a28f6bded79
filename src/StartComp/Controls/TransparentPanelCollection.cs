using System;
using System.Collections.Generic;

namespace StartComp.Controls
{
    /// <summary>
    /// A list that owns its panels: disposing the collection hides and disposes every panel, then
    /// empties the list.
    /// </summary>
    public class TransparentPanelCollection<T> : List<T>, IDisposable where T : TransparentPanel
    {
        /*
         * BEST PRACTICE: Finalizable Object Pattern
         * Implement the overloaded Dispose(Boolean) method within types that require finalization. 
         * Call this method passing true before returning from your public Dispose() 
         * method and from within your types finalizer passing false.
         * BEST PRACTICE: If an object encapsulates resources or performs complex operations, 
         * the class should provide to its users an explicit means of releasing those resources when it is appropriate.
         */

        ~TransparentPanelCollection()
        {
            // the finalizer tells the garbage collector to call this method...
            //... when the object is collected
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // tells the garbage collector that this objects class can skip calling the...
            // ...finalize method this time
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Panels are managed objects, so they are touched only when disposing is true; the
        /// finalizer path does nothing.
        /// </summary>
        protected virtual void Dispose(Boolean disposing)
        {
            // Do not re-create Dispose clean-up code here
            // call Dispose on object when in managed code
            if (disposing)
            {
                for (Int32 i = 0; i < this.Count; i++)
                {
                    TransparentPanel panel = this[i];
                    if (panel != null)
                    {
                        // Hiding first lets the area under the overlay repaint before the panel
                        // goes away.
                        panel.Visible = false; // redraw the panel hidden
                        panel.Dispose(); panel = null;
                    }
                }
                this.Clear();
            }
        }
    }
}
