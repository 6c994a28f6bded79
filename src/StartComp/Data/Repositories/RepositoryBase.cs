/*
 * Holds the display settings that repositories share: a name, visibility, an image link, and how
 * their list view is sorted and shown. Derived classes also get two registry-name constants.
 */
using StartComp.Data.Interfaces;

namespace StartComp.Data.Repositories
{
    public abstract class RepositoryBase
    {
        /// <summary>
        /// Derived classes see these values under shorter names. Because they are const, they are
        /// fixed at compile time.
        /// </summary>
        protected const string RegistryBase = SCRegKeyNames.AppReposRegValue;
        protected const string RepositoryItemName = SCRegKeyNames.Name;
        private string name;
        /// <summary>
        /// A new repository starts out visible, sorted ascending on column 0, and shown in details
        /// view.
        /// </summary>
        private bool isVisible = true;
        private string imageLink;
        private int sortColumn;
        private System.Windows.Forms.SortOrder sortOrder = System.Windows.Forms.SortOrder.Ascending;
        private System.Windows.Forms.View view = System.Windows.Forms.View.Details;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public bool IsVisible
        {
            get { return isVisible; }
            set { isVisible = value; }
        }
        public string ImageLink
        {
            get { return imageLink; }
            set { imageLink = value; }
        }

        public int SortColumn
        {
            get { return sortColumn; }
            set { sortColumn = value; }
        }
        public System.Windows.Forms.SortOrder SortOrder
        {
            get { return sortOrder; }
            set { sortOrder = value; }
        }
        public System.Windows.Forms.View View
        {
            get { return view; }
            set { view = value; }
        }
    }
}
