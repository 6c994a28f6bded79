/*
 * Adds an optional bitmap and a separate click handler to a classic menu item. The bitmap is shown
 * only after AddImageToMenuItem is called, and that call needs the item to be attached to a parent
 * menu. Clicking runs the separate handler before the base Click event. Disposing tears down child
 * items of the same type, the bitmap and the handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace StartComp.Controls
{
    public sealed class MenuItemEx : MenuItem
    {
        #region Private field
        private Bitmap image;
        private EventHandler clickHandler;
        #endregion
        #region Ctor
        public MenuItemEx()
            : base()
        { }
        #endregion
        #region Public event
        public event EventHandler ClickHandler
        {
            add { this.clickHandler += value; }
            remove { this.clickHandler -= value; }
        }
        #endregion
        #region Public properties
        public Bitmap Image
        {
            get { return this.image; }
            set { this.image = value; }
        }
        #endregion
        #region Public methods
        /// <summary>
        /// Returns true without any native call when there is no image; otherwise returns the
        /// result of setting the same bitmap for both check states.
        /// </summary>
        public bool AddImageToMenuItem()
        {
            if (Image != null)
            {
                IntPtr bitmap = Image.GetHbitmap();
                return NativeMethods.SetMenuItemBitmaps(this.Parent.Handle, (uint)MenuID, NativeMethods.MF_BYCOMMAND,
                    bitmap, bitmap);
            }
            return true;
        }
        #endregion
        #region Overridden methods of the base class
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Walks backwards so disposing a child cannot shift the items not yet visited.
                for (int n = this.MenuItems.Count - 1; n >= 0; n--)
                {
                    MenuItemEx menu = MenuItems[n] as MenuItemEx;
                    if (menu != null)
                    {
                        menu.Dispose();
                        menu = null;
                    }
                }
                this.MenuItems.Clear();
                if (Image != null)
                {
                    Image.Dispose();
                    Image = null;
                }
                this.clickHandler = null;
            }
            base.Dispose(disposing);
        }
        protected override void OnClick(EventArgs e)
        {
            // Runs before base.OnClick, so ClickHandler subscribers see the click before Click
            // subscribers.
            if (this.clickHandler != null)
            {
                clickHandler(this, e);
            }
            base.OnClick(e);
        }
        #endregion
    }
}
