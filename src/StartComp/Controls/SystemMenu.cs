/*
 * Wraps the system menu of one window, whose handle is fetched once in the constructor, and passes
 * appends, inserts, removals and item bitmaps to the Win32 menu functions on that handle. Each
 * positional method turns posIsCommand into the by-position flag, and the Remove shortcuts pass
 * fixed command ids by command.
 */
using System;
using System.Drawing;
using StartComp.Exceptions;

namespace StartComp.Controls
{
    public sealed class SystemMenu
    {
        #region Variables
        private IntPtr hwndSysMenuOwner = IntPtr.Zero;

        private IntPtr sysMenu = IntPtr.Zero;
        #endregion

        #region Constructors

        /// <summary>
        /// Passing 0 asks for the window's changeable copy of the menu; a zero handle, for example
        /// from a window without a system menu, throws NoSystemMenuException.
        /// </summary>
        public SystemMenu(IntPtr hwnd)
        {
            hwndSysMenuOwner = hwnd;
            sysMenu = NativeMethods.GetSystemMenu(hwnd, 0);
            if (sysMenu == IntPtr.Zero)
                throw new NoSystemMenuException();
        }
        #endregion

        #region Properties
        public IntPtr Handle { get { return sysMenu; } }
        #endregion

        #region Public Methods
        /// <summary>
        /// Accepts only 1 through 0xEFFF; for example, 0 and 0xF000 both fail.
        /// </summary>
        public static Boolean VerifyItemId(Int32 id)
        { return id < 0xF000 && id > 0; }

        public void ResetSystemMenu()
        {
            // Passing 1 reverts the window's menu to its default, which drops items added through
            // this class.
            NativeMethods.GetSystemMenu(hwndSysMenuOwner, 1); //Reset
        }

        public Boolean AppendSeparator()
        {
            return AppendMenu(NativeMethods.Menus.MF_SEPARATOR, 0, String.Empty);
        }
        /// <summary>
        /// Flags of 0 add a plain string item.
        /// </summary>
        public Boolean AppendMenu(UInt32 id, String item)
        {
            return NativeMethods.AppendMenu(sysMenu, 0, id, item);
        }
        public Boolean AppendMenu(UInt32 flags, UInt32 id, String item)
        {
            return NativeMethods.AppendMenu(sysMenu, flags, id, item);
        }

        public Boolean InsertSeparator(UInt32 position, Boolean posIsCommand)
        {
            return InsertMenu(position, NativeMethods.Menus.MF_SEPARATOR, 0, String.Empty, posIsCommand);
        }
        public Boolean InsertMenu(UInt32 position, UInt32 id, String item, Boolean posIsCommand)
        {
            return InsertMenu(position, 0, id, item, posIsCommand);
        }
        public Boolean InsertMenu(UInt32 position, UInt32 flags, UInt32 id, String item, Boolean posIsCommand)
        {
            // When posIsCommand is false, 0x0400 is ORed into the flags so that position is read
            // as a zero-based index; when it is true, position is a command id. Example: position
            // 2 with posIsCommand false inserts before the third item.
            return NativeMethods.InsertMenu(sysMenu, position, flags | (UInt32)(posIsCommand ? 0x0000 : 0x0400), id, item);
        }

        /// <summary>
        /// These shortcuts find items by command id, so they work wherever the item sits in the
        /// menu.
        /// </summary>
        public Boolean RemoveRestore()
        {
            return RemoveMenu(0xF120, true);
        }
        public Boolean RemoveMove()
        {
            return RemoveMenu(NativeMethods.SC_MOVE, true);
        }
        public Boolean RemoveSize()
        {
            return RemoveMenu(0xF000, true);
        }
        public Boolean RemoveMinimize()
        {
            return RemoveMenu(0xF020, true);
        }
        public Boolean RemoveMaximize()
        {
            return RemoveMenu(0xF030, true);
        }

        public Boolean RemoveMenu(UInt32 position, Boolean posIsCommand)
        {
            return RemoveMenu(position, 0, posIsCommand);
        }
        public Boolean RemoveMenu(UInt32 position, UInt32 flags, Boolean posIsCommand)
        {
            return NativeMethods.RemoveMenu(sysMenu, position, flags | (UInt32)(posIsCommand ? 0x0000 : 0x0400));
        }

        public Boolean SetMenuItemBitmap(UInt32 position, IntPtr hbitmapUnchecked, Boolean posIsCommand)
        {
            // The same flag rule applies; only the unchecked bitmap is set, and the checked one is
            // IntPtr.Zero.
            return NativeMethods.SetMenuItemBitmaps(sysMenu, position, (UInt32)(posIsCommand ? 0x0000 : 0x0400), hbitmapUnchecked, IntPtr.Zero);
        }
        public Boolean SetMenuItemBitmap(UInt32 position, Bitmap bitmap, Boolean posIsCommand)
        {
            IntPtr hbitmap = bitmap.GetHbitmap(); // Not released by Windows api but has to be released manualy.
            return SetMenuItemBitmap(position, hbitmap, posIsCommand);
        }
        #endregion
    }
}
