using System;
using System.Windows.Forms;

namespace StartComp.Controls
{
    /// <summary>
    /// Class for the containing all options for the Notes Explorer.
    /// </summary>
    public sealed class ContextMenuNote : ContextMenuView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ContextMenuNote"/> class.
        /// </summary>
        /// <param name="listView">The list view.</param>
        /// <param name="addHandler">The add handler.</param>
        /// <param name="editHandler">The edit handler.</param>
        /// <param name="removeHandler">The remove handler.</param>
        public ContextMenuNote(ListView listView, EventHandler addHandler, EventHandler editHandler, EventHandler removeHandler)
            :base(listView)
        {
            // Column names are set before any items exist, so a later AddViewAndSortMenuItems
            // labels columns two and three with the creation and modified time texts.
            ColumnTwoName = StartComp.Properties.Resources.creationTime;
            ColumnThreeName = StartComp.Properties.Resources.modifiedTime;

            // Add items to the generic menu.
            this.MenuItems.Add(menuItemAdd = CreateMenuItem(StartComp.Properties.Resources.addNote, StartComp.Properties.Resources._16_plus, addHandler));
            // Add, edit and remove must stay at indices 0, 1 and 2, which OnPopup uses to disable
            // edit and remove.
            this.MenuItems.Add(menuItemEdit = CreateMenuItem(StartComp.Properties.Resources.editNote, StartComp.Properties.Resources._16_write, editHandler));
            this.MenuItems.Add(menuItemRemove = CreateMenuItem(StartComp.Properties.Resources.removeNote, StartComp.Properties.Resources._16_minus, removeHandler));

            CreateMenuItemImages();
        }

        protected override void OnPopup(EventArgs e)
        {
            // Edit and remove need exactly one selected item; with none or several they are
            // disabled, while add and any later view entries stay enabled. ParentListView must be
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
