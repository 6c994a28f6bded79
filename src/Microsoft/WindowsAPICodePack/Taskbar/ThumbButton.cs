using System;
using System.Runtime.InteropServices;

namespace Microsoft.WindowsAPICodePack.Taskbar
{
    /// <summary>
    /// Defines properties specific to thumbnail toolbar buttons. This structure is nearly identical to
    /// the Win32 THUMBBUTTON, which is part of the Windows API. More documentation on THUMBBUTTON may be found on MSDN.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct ThumbButton
    {
        /// <summary>
        /// The Win32 constant value for the THBN_CLICKED flag.
        /// </summary>
        internal const int Clicked = 0x1800;

        /// <summary>
        /// Indicates the members that are valid in the containing structure. 
        /// It can be any combination of Icon, Tooltip, Flags, or Bitmap. Set the structure members not set with the flag THB_FLAGS.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        internal ThumbButtonMask Mask;

        /// <summary>
        /// Application-defined value that identifies the button. The index of the button in the toolbar is not used for this purpose; 
        /// otherwise, adding or removing buttons would alter the identifiers of the other buttons in 
        /// the toolbar.
        /// </summary>
        internal uint Id;

        /// <summary>
        /// Application-defined identifier for the button image to display. Not currently implemented.
        /// </summary>
        internal uint Bitmap;

        /// <summary>
        /// Member Handle to an icon object to display. The icon object cannot be a GDI icon object (HICON); it must be a Windows Presentation Foundation icon. This icon is displayed on the button.
        /// </summary>
        internal IntPtr Icon;

        /// <summary>
        /// Text that is displayed in a tooltip for the control. You must specify the THB_TOOLTIP flag in the dwMask member and ensure that it has a valid address.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        internal string Tip;

        /// <summary>
        /// This member controls the state and appearance of the button. This member can be one or more of the following THUMBBUTTONFLAG values.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        internal ThumbButtonOptions Flags;
    }

    /// <summary>
    /// Enumeration used to specify which elements are valid in the THUMBBUTTON structure.
    /// </summary>
    internal enum ThumbButtonMask
    {
        /// <summary>
        /// A valid bitmap already exists in the button. Currently not implemented.
        /// </summary>
        Bitmap = 1,

        /// <summary>
        /// An icon is specified by the THUMBBUTTON.hIcon member.
        /// </summary>
        Icon = 2,

        /// <summary>
        /// Tooltip text is specified by the THUMBBUTTON.szTip member.
        /// </summary>
        Tooltip = 4,

        /// <summary>
        /// Flags are specified by the THUMBBUTTON.dwFlags member.
        /// </summary>
        THB_FLAGS = 8
    }

    /// <summary>
    /// Defines possible options for thumbnail toolbar buttons. This enumeration functions as a set of flags applied to
    /// the ThumbButton structure.
    /// </summary>
    [Flags]
    internal enum ThumbButtonOptions
    {
        /// <summary>
        /// The button is enabled. This is the default value.
        /// </summary>
        Enabled = 0,

        /// <summary>
        /// The button is disabled.
        /// </summary>
        Disabled = 1,

        /// <summary>
        /// The taskbar button's flyout menu is dismissed when it is clicked.
        /// You must pass this flag when adding a button using the ThumbnailToolbarManager.AddButtons(WindowInteropHelper, ThumbnailToolbarButton[]) method; otherwise, an exception will be thrown.
        /// </summary>
        DismissOnClick = 2,

        /// <summary>
        /// The button does not have a border.
        /// </summary>
        NoBackground = 4,

        /// <summary>
        /// The button is not shown to the user.
        /// </summary>
        Hidden = 8,

        /// <summary>
        /// The button is shown to the user, but is not interactive; however, it has the visual state of an enabled toolbar button.
        /// </summary>
        NonInteractive = 16
    }
}
