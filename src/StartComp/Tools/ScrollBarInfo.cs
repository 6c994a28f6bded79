using System;
using System.Runtime.InteropServices;
using StartComp.Exceptions;

namespace StartComp.Tools
{
	/// <summary>
	/// Provides access to the vertical and horizontal scrollbar's state information.
	/// </summary>
	public static class ScrollBarInfo
	{
		/// <summary>
		/// Returns true when vertical scrollbar is present.
		/// </summary>
		/// <param name="handle">Handle to the control to check for a scrollbar.</param>
		/// <param name="scrollBar">Bar to check for, Vertical or Horizontal.</param>
		/// <returns></returns>
		public static bool IsScrollBarVisible(IntPtr handle, NativeMethods.OBJID scrollBar)
		{
			NativeMethods.SCROLLBARINFO scrollBarInfo = new NativeMethods.SCROLLBARINFO();
			// cbSize has to be set before the call, because the API checks it against the
			// structure's size.
			scrollBarInfo.cbSize = Marshal.SizeOf(scrollBarInfo);

			int ret = NativeMethods.GetScrollBarInfo(handle, scrollBar, ref scrollBarInfo);

			if (ret == 0)
			{
				// A zero return means the API call failed, and that is reported as an exception
				// instead of returning false.
				throw new ScrollBarInfoException();
			}
			// The first state entry describes the whole bar; it is visible unless marked
			// STATE_SYSTEM_INVISIBLE (0x8000) or STATE_SYSTEM_OFFSCREEN (0x10000). Disabled or
			// pressed bars are still shown.
			return (scrollBarInfo.rgstate[0] & (0x8000 | 0x10000)) == 0;
		}
	}
}
