using System.ComponentModel;

namespace StartComp.Controls
{
    /// <summary>
    /// Extension of the BackgroundWorker with Tag Property.
		/// Used to send processing information (e.g. StateHolders)
		/// to a background thread.
    /// </summary>
    public sealed class BackgroundWorkerEx : BackgroundWorker
    {
        /// <summary>
        /// Tag Property.
        /// </summary>
        private object tag;
        /// <summary>
        /// Gets the tag.
        /// </summary>
        /// <value>The tag.</value>
        public object Tag
        {
            // The value is only stored here; the code that sets it and the DoWork handler must
            // agree on its type.
            get { return this.tag; }
            set { this.tag = value; }
        }
    }
}
