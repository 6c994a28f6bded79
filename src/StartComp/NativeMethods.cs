/*
 * Declares the P/Invoke entry points the program calls, along with the message numbers, flags and
 * structures passed through them. Structures use sequential layout, so their field order and types
 * must match the native declarations. SendMessage is bound several times so callers can pass
 * integers, strings, buffers or structures by ref, and two helpers split and build the 16-bit word
 * pairs carried in message parameters.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;

namespace StartComp
{
	/// <summary>
	/// The Windows API functions, messages, constants and structures of user32, shell32, dwmapi
	/// and uxtheme that the program calls.
	/// </summary>
	public static class NativeMethods
	{
		#region Messages
		public const int WM_SETTINGCHANGE = 0x001A;
		public const int WM_SETCURSOR = 0x0020;
		public const int WM_NOTIFY = 0x004E;
		public const int WM_NCLBUTTONDOWN = 0x00A1;
		public const int WM_NCRBUTTONDOWN = 0x00A4;
		public const int WM_NCRBUTTONUP = 0x00A5;
		/// <summary>
		/// The system uses the low four bits of a WM_SYSCOMMAND wParam, so compare wParam &amp;
		/// 0xFFF0 with the SC_ values.
		/// </summary>
		public const int WM_SYSCOMMAND = 0x0112;
		public const int WM_INITMENUPOPUP = 0x0117;
		public const int WM_LBUTTONUP = 0x0202;
		public const int WM_LBUTTONDBLCLK = 0x0203;
		public const int WM_DEVICECHANGE = 0x0219;
		/// <summary>
		/// Posted when a hotkey registered with RegisterHotKey is pressed; its wParam holds the id
		/// given at registration.
		/// </summary>
		public const int WM_HOTKEY = 0x0312;
		public const int WM_DWMCOMPOSITIONCHANGED = 0x031E;
		public const int WM_DWMNCRENDERINGCHANGED = 0x031F;
		/// <summary>
		/// WM_APP + 1: asks the main form of this application to close.
		/// </summary>
		public const int WM_THISAPP_MAINFORM_CLOSE = 0x8001;

		/// <summary>
		/// A nonzero wParam keeps the cue text shown while the edit box has focus, and lParam is
		/// the Unicode text, which matches the int/string SendMessage overload.
		/// </summary>
		public const int EM_SETCUEBANNER = 0x1501;
		public const int LVM_GETHEADER = 0x101F;
		public const int LVM_SUBITEMHITTEST = 0x1039;
		public const int LVM_SETBKIMAGE = 0x108A;
		/// <summary>
		/// Both group messages take the group id in wParam and a ref LVGROUP whose Mask selects
		/// which fields are read or written.
		/// </summary>
		public const int LVM_SETGROUPINFO = 0x1093;
		public const int LVM_GETGROUPINFO = 0x1095;
		/// <summary>
		/// HDN_BEGINTRACKW, the notification code a Unicode header sends.
		/// </summary>
		public const int HDN_BEGINTRACK = -326;
		#endregion

		#region Constants
		public const int HTCAPTION = 2;
		public const int HTCLOSE = 20;
		public const int SC_MOVE = 0xF010;
		public const int SC_KEYMENU = 0xF100;
		/// <summary>
		/// MF_BYCOMMAND is zero, so uPosition in RemoveMenu and SetMenuItemBitmaps is read as a
		/// command id such as SC_CLOSE rather than as a position.
		/// </summary>
		public const uint MF_BYCOMMAND = 0x0000;
		public const int SW_SHOW = 5;
		public const uint SEE_MASK_INVOKEIDLIST = 0x0000000C;
		public const uint SHGFI_SMALLICON = 0x00000001;
		/// <summary>
		/// With SHGFI_ICON, SHGetFileInfo puts a new icon in SHFILEINFO.hIcon, which must be freed
		/// with DestroyIcon; adding SHGFI_SMALLICON gives the small size.
		/// </summary>
		public const uint SHGFI_ICON = 0x00000100;
		public const uint MOUSEEVENTF_RIGHTDOWN = 0x0008;
		public const uint MOUSEEVENTF_RIGHTUP = 0x0010;

		public static class Menus
		{
			public const uint MF_SEPARATOR = 0x0800;
		}

		public static class WM_SysCommand
		{
			public const uint SC_CLOSE = 0xF060;
		}
		#endregion

		#region Enums
		/// <summary>
		/// Hotkey modifiers of RegisterHotKey.
		/// </summary>
		public enum MOD : int
		{
			/// <summary>
			/// Values are combined with | and cast to uint for RegisterHotKey's fsModifiers; for
			/// example, CONTROL | SHIFT gives 0x0006.
			/// </summary>
			NONE = 0x0000,
			ALT = 0x0001,
			CONTROL = 0x0002,
			SHIFT = 0x0004,
			WIN = 0x0008
		}

		[Flags]
		public enum ListViewGroupState : uint
		{
			Normal = 0x00,
			/// <summary>
			/// LVGROUP.StateMask picks which of these bits a call touches; for example, StateMask
			/// 0x09 with State Collapsible | Collapsed sets both bits.
			/// </summary>
			Collapsed = 0x01,
			Collapsible = 0x08
		}

		[Flags]
		public enum ListViewGroupMask : uint
		{
			Footer = 0x02,
			State = 0x04
		}

		[Flags]
		public enum LVHITTESTFLAGS : uint
		{
			LVHT_EX_GROUP_HEADER = 0x10000000,
			LVHT_EX_GROUP_COLLAPSE = 0x40000000
		}

		/// <summary>
		/// Flags of the WMI method Win32_OperatingSystem.Win32Shutdown.
		/// </summary>
		public enum Win32ShutdownFlags : int
		{
			LogOff = 0,
			Shutdown = 1,
			Reboot = 2
		}

		public enum OBJID : int
		{
			OBJID_VSCROLL = -5
		}

		public enum SystemParametersInfoActions : uint
		{
			SPI_SETWORKAREA = 0x002F
		}
		#endregion

		#region Structures
		[StructLayout(LayoutKind.Sequential)]
		public struct POINT
		{
			public int x;
			public int y;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct NMHDR
		{
			public IntPtr hwndFrom;
			public IntPtr idFrom;
			public int code;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct LVHITTESTINFO
		{
			public POINT pt;
			public LVHITTESTFLAGS flags;
			public int iItem;
			public int iSubItem;
			public int iGroup;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public struct LVBKIMAGE
		{
			public uint ulFlags;
			public IntPtr hbm;
			public string pszImage;
			public uint cchImageMax;
			public int xOffsetPercent;
			public int yOffsetPercent;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public struct LVGROUP
		{
			/// <summary>
			/// Must be set to Marshal.SizeOf(typeof(LVGROUP)) before sending, because the control
			/// reads it to know which struct version it was given.
			/// </summary>
			public int CbSize;
			public ListViewGroupMask Mask;
			public string PszHeader;
			public int CchHeader;
			public string PszFooter;
			public int CchFooter;
			public int IGroupId;
			public uint StateMask;
			public ListViewGroupState State;
			public uint UAlign;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct SCROLLBARINFO
		{
			/// <summary>
			/// Must be set to Marshal.SizeOf(typeof(SCROLLBARINFO)) before GetScrollBarInfo is
			/// called, or the call fails.
			/// </summary>
			public int cbSize;
			public RECT rcScrollBar;
			public int dxyLineButton;
			public int xyThumbTop;
			public int xyThumbBottom;
			public int reserved;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
			public int[] rgstate;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public struct SHFILEINFO
		{
			public IntPtr hIcon;
			public int iIcon;
			public uint dwAttributes;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public string szDisplayName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
			public string szTypeName;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public struct SHELLEXECUTEINFO
		{
			/// <summary>
			/// Must be set to Marshal.SizeOf(typeof(SHELLEXECUTEINFO)) before ShellExecuteEx; fMask
			/// flags such as SEE_MASK_INVOKEIDLIST choose which of the other fields are read.
			/// </summary>
			public int cbSize;
			public uint fMask;
			public IntPtr hwnd;
			public string lpVerb;
			public string lpFile;
			public string lpParameters;
			public string lpDirectory;
			public int nShow;
			public IntPtr hInstApp;
			public IntPtr lpIDList;
			public string lpClass;
			public IntPtr hkeyClass;
			public uint dwHotKey;
			public IntPtr hIcon;
			public IntPtr hProcess;
		}
		#endregion

		#region user32
		[DllImport("user32.dll", CharSet = CharSet.Unicode)]
		public static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll", CharSet = CharSet.Unicode)]
		public static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, string lParam);

		[DllImport("user32.dll", CharSet = CharSet.Unicode)]
		public static extern IntPtr SendMessage(IntPtr hWnd, uint msg, int wParam, string lParam);

		/// <summary>
		/// Fits messages whose wParam points to a length and whose lParam points to a buffer; the
		/// StringBuilder's capacity must cover that length.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Unicode)]
		public static extern IntPtr SendMessage(IntPtr hWnd, uint msg, ref int wParam, StringBuilder lParam);

		[DllImport("user32.dll", CharSet = CharSet.Unicode)]
		public static extern int SendMessage(IntPtr hWnd, uint msg, int wParam, int lParam);

		[DllImport("user32.dll", CharSet = CharSet.Unicode)]
		public static extern int SendMessage(IntPtr hWnd, uint msg, int wParam, ref LVHITTESTINFO lParam);

		[DllImport("user32.dll", CharSet = CharSet.Unicode)]
		public static extern int SendMessage(IntPtr hWnd, uint msg, int wParam, ref LVBKIMAGE lParam);

		[DllImport("user32.dll", CharSet = CharSet.Unicode)]
		public static extern int SendMessage(IntPtr hWnd, uint msg, int wParam, ref LVGROUP lParam);

		[DllImport("user32.dll")]
		public static extern IntPtr WindowFromPoint(Point point);

		[DllImport("user32.dll")]
		public static extern IntPtr SetCapture(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern bool ReleaseCapture();

		[DllImport("user32.dll")]
		public static extern bool HideCaret(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern bool SetForegroundWindow(IntPtr hWnd);

		/// <summary>
		/// Returns false if the key combination is already taken; each id registered here needs a
		/// matching UnregisterHotKey call on the same window.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern bool RegisterHotKey(IntPtr hWnd, int id, uint fsModifiers, uint vk);

		[DllImport("user32.dll")]
		public static extern bool UnregisterHotKey(IntPtr hWnd, int id);

		[DllImport("user32.dll")]
		public static extern bool LockWorkStation();

		[DllImport("user32.dll")]
		public static extern bool DestroyIcon(IntPtr hIcon);

		[DllImport("user32.dll")]
		public static extern int GetScrollBarInfo(IntPtr hWnd, OBJID idObject, ref SCROLLBARINFO psbi);

		[DllImport("user32.dll")]
		public static extern IntPtr GetSystemMenu(IntPtr hWnd, int bRevert);

		[DllImport("user32.dll", CharSet = CharSet.Unicode)]
		public static extern bool AppendMenu(IntPtr hMenu, uint uFlags, uint uIDNewItem, string lpNewItem);

		[DllImport("user32.dll", CharSet = CharSet.Unicode)]
		public static extern bool InsertMenu(IntPtr hMenu, uint uPosition, uint uFlags, uint uIDNewItem, string lpNewItem);

		[DllImport("user32.dll")]
		public static extern bool RemoveMenu(IntPtr hMenu, uint uPosition, uint uFlags);

		[DllImport("user32.dll")]
		public static extern bool SetMenuItemBitmaps(IntPtr hMenu, uint uPosition, uint uFlags, IntPtr hBitmapUnchecked, IntPtr hBitmapChecked);

		[DllImport("user32.dll")]
		public static extern bool SetCursorPos(int x, int y);

		/// <summary>
		/// With these flags, down and up happen in one call; dx and dy are ignored without
		/// MOUSEEVENTF_MOVE, so the click lands where SetCursorPos put the cursor.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint dwData, UIntPtr dwExtraInfo);
		#endregion

		#region shell32
		[DllImport("shell32.dll", CharSet = CharSet.Unicode)]
		public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

		[DllImport("shell32.dll", CharSet = CharSet.Unicode)]
		public static extern uint ExtractIconEx(string lpszFile, int nIconIndex, IntPtr[] phiconLarge, IntPtr[] phiconSmall, uint nIcons);

		[DllImport("shell32.dll", CharSet = CharSet.Unicode)]
		public static extern bool ShellExecuteEx(ref SHELLEXECUTEINFO lpExecInfo);
		#endregion

		#region dwmapi and uxtheme
		[DllImport("dwmapi.dll")]
		public static extern int DwmIsCompositionEnabled(out bool pfEnabled);

		[DllImport("dwmapi.dll")]
		public static extern int DwmExtendFrameIntoClientArea(IntPtr hWnd, ref Tools.Margins pMarInset);

		[DllImport("uxtheme.dll", CharSet = CharSet.Unicode)]
		public static extern int SetWindowTheme(IntPtr hWnd, string pszSubAppName, string pszSubIdList);
		#endregion

		#region Helpers
		/// <summary>
		/// The signed x and y coordinates packed into a mouse message's lParam.
		/// </summary>
		public static Point LParamToPoint(IntPtr lParam)
		{
			// The unchecked cast truncates a 64-bit lParam to its low 32 bits, which is where the
			// two coordinates sit.
			int value = unchecked((int)lParam.ToInt64());
			// The short casts keep the sign: a value of 0xFFF60005 gives x 5 and y -10, as for a
			// point above the primary screen.
			return new Point((short)(value & 0xFFFF), (short)((value >> 16) & 0xFFFF));
		}

		/// <summary>
		/// Packs two 16-bit values into one, low word first.
		/// </summary>
		public static int MakeLong(int low, int high)
		{
			// Masking low keeps a negative low value from filling the high word, so MakeLong(-1,
			// 2) is 0x0002FFFF; any bits of high above 16 are shifted out.
			return (high << 16) | (low & 0xFFFF);
		}
		#endregion
	}
}
