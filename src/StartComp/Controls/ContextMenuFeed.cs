using System;
using System.Windows.Forms;

namespace StartComp.Controls
{
    /// <summary>
    /// Class for the ContextMenu of the FeedExplorer (Explorer VIEW).
	/// Parent: ExplorerFeed.
    /// </summary>
    public sealed class ContextMenuFeed : ContextMenuView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ContextMenuFeed"/> class.
        /// </summary>
        /// <param name="listView">The list view.</param>
        /// <param name="addHandler">The add handler.</param>
        /// <param name="editHandler">The edit handler.</param>
        /// <param name="removeHandler">The remove handler.</param>
        /// <param name="refreshHandler">The refresh handler.</param>
        public ContextMenuFeed(ListView listView, EventHandler addHandler, EventHandler editHandler, EventHandler removeHandler, EventHandler refreshHandler)
            : base(listView)
        {
			// Order matters: OnPopup addresses edit and remove by their indices 1 and 2; the
			// separator sits at 3 and refresh at 4.
			this.MenuItems.Add(menuItemAdd = CreateMenuItem(StartComp.Properties.Resources.addFeed, StartComp.Properties.Resources._16_plus, addHandler));
			this.MenuItems.Add(menuItemEdit = CreateMenuItem(StartComp.Properties.Resources.editFeed, StartComp.Properties.Resources._16_write, editHandler));
			this.MenuItems.Add(menuItemRemove = CreateMenuItem(StartComp.Properties.Resources.removeFeed, StartComp.Properties.Resources._16_minus, removeHandler));
            // Static divider line.
            this.MenuItems.Add(new MenuItem("-"));
            this.MenuItems.Add(menuItemRefresh = CreateMenuItem(StartComp.Properties.Resources.refreshFeeds, StartComp.Properties.Resources._16_refresh, refreshHandler));

            CreateMenuItemImages();
        }

        protected override void OnPopup(System.EventArgs e)
        {
            // ParentListView must be non-null here. With exactly one selection every item is
            // enabled; with none or several, edit and remove are disabled while add and refresh
            // stay on.
            if (this.ParentListView.SelectedItems.Count == 1)
            {
                // Mind the system menu is working over indices.
                for (int i = 0; i < this.MenuItems.Count; i++)
                {
                    MenuItemEx menuItemEx = this.MenuItems[i] as MenuItemEx;
                    if (menuItemEx != null)
                        menuItemEx.Enabled = true;  // Set everything enabled.
                }
            }
            else
            {
                for (int i = 0; i < this.MenuItems.Count; i++)
                {
                    MenuItemEx menuItemEx = this.MenuItems[i] as MenuItemEx;
                    // Index 1 or 2 gives false, all others true; sort and view entries added later
                    // sit after index 4 and stay enabled.
                    if (menuItemEx != null)
                        menuItemEx.Enabled = this.MenuItems.IndexOf(menuItemEx) > 0 && this.MenuItems.IndexOf(menuItemEx) < 3 ? false : true;
                }
            }

            base.OnPopup(e);
        }
        #region private member...
        /// <summary>
        /// Add item.
        /// </summary>
        private MenuItemEx menuItemAdd;
        /// <summary>
        /// Edit item.
        /// </summary>
        private MenuItemEx menuItemEdit;
        /// <summary>
        /// Remove item.
        /// </summary>
        private MenuItemEx menuItemRemove;
        /// <summary>
        /// Refresh item.
        /// </summary>
        private MenuItemEx menuItemRefresh;

        #endregion
    }
}
