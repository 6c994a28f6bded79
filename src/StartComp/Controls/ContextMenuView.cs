using System;
using System.Windows.Forms;

namespace StartComp.Controls
{
    /// <summary>
    /// Class for ContextMenus which shows the View-SortOrder menus.
    /// </summary>
    public class ContextMenuView : ContextMenuBase
    {
        /// <summary>
        /// ContextMenu instance.
        /// </summary>
        /// <param name="listView">The list view.</param>
        public ContextMenuView(ListView listView)
            :base(listView)
        {
            // Column one is always labelled with the name resource; derived classes set columns
            // two and three. Names are read when AddViewAndSortMenuItems creates the items, so
            // they must be set before that call.
            ColumnOneName = StartComp.Properties.Resources.name;
        }

        #region public methods...
        /// <summary>
        /// Adds the View and Sort menu items.
        /// </summary>
        /// <param name="sortAscendingHandler">The sort ascending handler.</param>
        /// <param name="sortDescendingHandler">The sort descending handler.</param>
        /// <param name="sortColumnOneHandler">The sort column one handler.</param>
        /// <param name="sortColumnTwoHandler">The sort column two handler.</param>
        /// <param name="sortColumnThreeHandler">The sort column three handler.</param>
        /// <param name="viewDetailHandler">The view detail handler.</param>
        /// <param name="viewTileHandler">The view tile handler.</param>
        public void AddViewAndSortMenuItems(EventHandler sortAscendingHandler, EventHandler sortDescendingHandler, EventHandler sortColumnOneHandler, EventHandler sortColumnTwoHandler, EventHandler sortColumnThreeHandler, EventHandler viewDetailHandler, EventHandler viewTileHandler)
        {
            // The Sort and View parents get no click handler; they only open their submenus.
            menuItemSort = CreateMenuItem(StartComp.Properties.Resources.sortAfter, StartComp.Properties.Resources._16_sort, null);
            // Column entries appear only if handlers for columns one and two are both given;
            // column three additionally needs its own handler.
            if (sortColumnOneHandler != null && sortColumnTwoHandler != null)
            {
                menuItemSort.MenuItems.Add(menuItemSortColumnOne = CreateMenuItem(ColumnOneName, null, sortColumnOneHandler));
                menuItemSort.MenuItems.Add(menuItemSortColumnTwo = CreateMenuItem(ColumnTwoName, null, sortColumnTwoHandler));
                menuItemSortColumnOne.RadioCheck = true;
                menuItemSortColumnTwo.RadioCheck = true;
                
            }
            if (sortColumnOneHandler != null && sortColumnTwoHandler != null && sortColumnThreeHandler!= null)
            {
                menuItemSort.MenuItems.Add(menuItemSortColumnThree = CreateMenuItem(ColumnThreeName, null, sortColumnThreeHandler));
                menuItemSortColumnThree.RadioCheck = true;
            }
            // The inner separator is added only when column entries exist, so a sort menu without
            // columns starts with Ascending.
            if (menuItemSort.MenuItems.Count > 0)
                menuItemSort.MenuItems.Add(new MenuItem("-"));
            menuItemSort.MenuItems.Add(menuItemSortAscending = CreateMenuItem(StartComp.Properties.Resources.ascending, null, sortAscendingHandler));
            menuItemSort.MenuItems.Add(menuItemSortDescending = CreateMenuItem(StartComp.Properties.Resources.descending, null, sortDescendingHandler));
            // RadioCheck only changes the check mark to a bullet; exclusivity is kept by the
            // Set...Checked methods.
            menuItemSortAscending.RadioCheck = true;
            menuItemSortDescending.RadioCheck = true;
            // When the derived constructor has already added items, a separator divides them from
            // Sort and View; on an empty menu the two come first.
            if (this.MenuItems.Count > 0)
                this.MenuItems.Add(new MenuItem("-"));
            this.MenuItems.Add(menuItemSort);
            menuItemView = CreateMenuItem(StartComp.Properties.Resources.view, StartComp.Properties.Resources._16_view, null);
            menuItemView.MenuItems.Add(menuItemViewDetail = CreateMenuItem(StartComp.Properties.Resources.detail, null, viewDetailHandler));
            menuItemView.MenuItems.Add(menuItemViewTile = CreateMenuItem(StartComp.Properties.Resources.tile, null, viewTileHandler));
            menuItemViewDetail.RadioCheck = true;
            menuItemViewTile.RadioCheck = true;
            this.MenuItems.Add(menuItemView);

            // This visits every top-level item again, including those the derived constructor
            // already handled; the submenu entries were created without images.
            CreateMenuItemImages();
        }

        /// <summary>
        /// Sets the column checked by arguments.
        /// </summary>
        /// <param name="columnToCheck">The column to check.</param>
        public void SetColumnChecked(int columnToCheck)
        {
						// columnToCheck == -1 or bigger than 2.
						switch (columnToCheck)
						{
							case 0:
								SetColumnOneChecked();
								break;
							case 1:
								SetColumnTwoChecked();
								break;
							case 2:
								SetColumnThreeChecked();
								break;
							default:
								break;
						}
        }

        /// <summary>
        /// Sets the sort order checked by arguments.
        /// </summary>
        /// <param name="sortOrder">The sort order.</param>
        public void SetSortOrderChecked(SortOrder sortOrder)
        {
            // SortOrder.None matches neither branch and leaves both checks as they are.
            if (sortOrder == SortOrder.Ascending)
                SetAscendingChecked();
            else if (sortOrder == SortOrder.Descending)
                SetDescendingChecked();
        }

        /// <summary>
        /// Sets the view checked by arguments.
        /// </summary>
        /// <param name="view">The view.</param>
        public void SetViewChecked(View view)
        {
            // Only Details and Tile are mirrored; LargeIcon, SmallIcon and List leave the check
            // marks unchanged.
            if (view == View.Details)
                SetDetailChecked();
            else if (view == View.Tile)
                SetTileChecked();
        }
        #endregion
        #region private methods

        private void SetColumnOneChecked()
        {
            // Null checks are needed because the column entries exist only when their handlers
            // were passed to AddViewAndSortMenuItems. Checking one entry clears the others.
            if (menuItemSortColumnOne != null)
                menuItemSortColumnOne.Checked = true;
            if (menuItemSortColumnTwo != null)
                menuItemSortColumnTwo.Checked = false;
            if (menuItemSortColumnThree != null)
                menuItemSortColumnThree.Checked = false;
        }

        private void SetColumnTwoChecked()
        {
            if (menuItemSortColumnOne != null)
                menuItemSortColumnOne.Checked = false;
            if (menuItemSortColumnTwo != null)
                menuItemSortColumnTwo.Checked = true;
            if (menuItemSortColumnThree != null)
                menuItemSortColumnThree.Checked = false;
        }
        
        private void SetColumnThreeChecked()
        {
            if (menuItemSortColumnOne != null)
                menuItemSortColumnOne.Checked = false;
            if (menuItemSortColumnTwo != null)
                menuItemSortColumnTwo.Checked = false;
            if (menuItemSortColumnThree != null)
                menuItemSortColumnThree.Checked = true;
        }
        
        private void SetAscendingChecked()
        {
            // These items always exist after AddViewAndSortMenuItems; calling this before it
            // throws a NullReferenceException.
            menuItemSortAscending.Checked = true;
            menuItemSortDescending.Checked = false;
        }
        
        private void SetDescendingChecked()
        {
            menuItemSortAscending.Checked = false;
            menuItemSortDescending.Checked = true;
        }

        private void SetDetailChecked()
        {
            // Same precondition as the sort order: AddViewAndSortMenuItems must have run first.
            menuItemViewDetail.Checked = true;
            menuItemViewTile.Checked = false;
        }
        
        private void SetTileChecked()
        {
            menuItemViewDetail.Checked = false;
            menuItemViewTile.Checked = true;
        }
        #endregion

        #region private member...
        /// <summary>
        /// View menu item.
        /// </summary>
        private MenuItemEx menuItemView;
        /// <summary>
        /// Detail view menu item.
        /// </summary>
        private MenuItemEx menuItemViewDetail;
        /// <summary>
        /// Tile view menu item.
        /// </summary>
        private MenuItemEx menuItemViewTile;
        /// <summary>
        /// Sort menu item.
        /// </summary>
        private MenuItemEx menuItemSort;
        /// <summary>
        /// Ascending SortOrder menu item.
        /// </summary>
        private MenuItemEx menuItemSortAscending;
        /// <summary>
        /// Descending SortOrder menu item.
        /// </summary>
        private MenuItemEx menuItemSortDescending;
        /// <summary>
        /// SortOrder by columnOne menu item.
        /// </summary>
        private MenuItemEx menuItemSortColumnOne;
        /// <summary>
        /// SortOrder by columnTwo menu item.
        /// </summary>
        private MenuItemEx menuItemSortColumnTwo;
        /// <summary>
        /// SortOrder by columnThree menu item.
        /// </summary>
        private MenuItemEx menuItemSortColumnThree;
        

        /// <summary>
        /// ColumnOne name property.
        /// </summary>
        private string columnOneName = string.Empty;
        /// <summary>
        /// ColumnTwo name property.
        /// </summary>
        private string columnTwoName = string.Empty;
        /// <summary>
        /// ColumnThree name property.
        /// </summary>
        private string columnThreeName = string.Empty;
        #endregion

        #region Properties...
        /// <summary>
        /// ColumnOneName property.
        /// </summary>
        protected string ColumnOneName
        {
            get { return this.columnOneName; }
            set { this.columnOneName = value; }
        }
        /// <summary>
        /// ColumnTwoName property.
        /// </summary>
        protected string ColumnTwoName
        {
            get { return this.columnTwoName; }
            set { this.columnTwoName = value; }
        }
        /// <summary>
        /// ColumnThreeName property.
        /// </summary>
        protected string ColumnThreeName
        {
            get { return this.columnThreeName; }
            set { this.columnThreeName = value; }
        }
        #endregion
    }
}
