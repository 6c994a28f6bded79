using System;
using System.Windows.Forms;

namespace StartComp.Controls
{
    /// <summary>
    /// Class for the containing all options for the standard Explorer.
    /// </summary>
    public sealed class ContextMenuStd : ContextMenuView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ContextMenuStd"/> class.
        /// </summary>
        /// <param name="listView">The list view.</param>
        /// <param name="addHandler">The add handler.</param>
        /// <param name="editHandler">The edit handler.</param>
        /// <param name="removeHandler">The remove handler.</param>
        public ContextMenuStd(ListView listView, EventHandler addHandler, EventHandler editHandler, EventHandler removeHandler)
            :base(listView)
        {
            // Add, edit and remove sit at indices 0, 1 and 2; OnPopup disables by those indices,
            // so inserting an item before them shifts which ones are affected.
            this.MenuItems.Add(menuItemAdd = CreateMenuItem(StartComp.Properties.Resources.addItem, StartComp.Properties.Resources._16_plus, addHandler));
            this.MenuItems.Add(menuItemEdit = CreateMenuItem(StartComp.Properties.Resources.editItem, StartComp.Properties.Resources._16_write, editHandler));
            this.MenuItems.Add(menuItemRemove = CreateMenuItem(StartComp.Properties.Resources.removeItem, StartComp.Properties.Resources._16_minus, removeHandler));

            // Runs after the three items are added; column two and three names are not set here,
            // so they keep whatever the base class assigned.
            CreateMenuItemImages();
        }
        /// <summary>
        /// Called before the context menu is displayed.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected override void OnPopup(EventArgs e)
        {
            // Exactly one selected item enables everything. With none or several, indices 1 and 2
            // (edit and remove) are disabled and the rest enabled. ParentListView must be
            // non-null.
            if (this.ParentListView.SelectedItems.Count == 1)
            {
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
        #endregion
    }
}
