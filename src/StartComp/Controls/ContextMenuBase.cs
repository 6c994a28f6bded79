using System;
using System.Windows.Forms;

namespace StartComp.Controls
{
    /// <summary>
    /// Abstract Base class for the ContextMenus.
    /// </summary>
    public abstract class ContextMenuBase : ContextMenu
    {
        /// <summary>
        /// Parent List View Property.
        /// </summary>
        private ListView parentListView;
        /// <summary>
        /// ContextMenu instance.
        /// </summary>
        /// <param name="parentListView">The parent list view.</param>
        protected ContextMenuBase(ListView parentListView)
        {
            this.parentListView = parentListView;
        }

        #region Properties...
        /// <summary>
        /// ParentListView property.
        /// </summary>
        protected ListView ParentListView
        {
            // May be null; ContextMenuComputer passes null, so only menus built with a list view
            // can read it.
            get { return this.parentListView; }
        }
        #endregion

        /// <summary>
        /// Dispose all ContextMenu-related objects only.
        /// </summary>
        /// <param name="disposing">Whether this is being called from an explicit
        ///  Dispose() (true) or a destructor (false).</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only MenuItemEx entries are disposed here; plain separator items are just
                // removed by the Clear below. Going from the end keeps indices valid while items
                // go away.
                for (int i = this.MenuItems.Count - 1; i >= 0; i--)
                {
                    MenuItemEx menuItemEx = this.MenuItems[i] as MenuItemEx;
                    if (menuItemEx != null)
                    {
                        menuItemEx.Dispose();
                        menuItemEx = null;
                    }
                }
                this.MenuItems.Clear();
                if (this.parentListView != null)
                    this.parentListView = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the menu item.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="image">The image.</param>
        /// <param name="clickHandler">The click handler.</param>
        /// <returns></returns>
        protected MenuItemEx CreateMenuItem(string name, System.Drawing.Bitmap image, EventHandler clickHandler)
        {
            MenuItemEx menuItemEx = new MenuItemEx();
            menuItemEx.Index = MenuItems.Count;
            menuItemEx.Text = name;
            menuItemEx.Name = name;
            menuItemEx.Image = image;
            menuItemEx.ClickHandler += clickHandler;

            return menuItemEx;
        }

        /// <summary>
        /// Creates the menu item images.
        /// </summary>
        protected void CreateMenuItemImages()
        {
            // Only top-level items are visited, so submenu items get no image here, and items
            // added after this call get none.
            int c = MenuItems.Count;
            for (int i = 0; i < c; i++)
            {
                MenuItemEx menuItemEx = this.MenuItems[i] as MenuItemEx;
                if (menuItemEx != null)
                    menuItemEx.AddImageToMenuItem();
            }
        }
    }
}
