using System;

namespace StartComp.Tools
{
	/// <summary>
	/// Synthesizes mouse input.
	/// </summary>
	public static class MouseHelper
	{
		/// <summary>
		/// Moves the cursor to the screen point and right-clicks there.
		/// </summary>
		public static void DoMouseRightClick(int x, int y)
		{
			NativeMethods.SetCursorPos(x, y);
			NativeMethods.mouse_event(NativeMethods.MOUSEEVENTF_RIGHTDOWN | NativeMethods.MOUSEEVENTF_RIGHTUP, 0, 0, 0, UIntPtr.Zero);
		}
	}
}
