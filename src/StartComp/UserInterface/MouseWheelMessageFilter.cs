using System.Windows.Forms;
using StartComp.UserInterface;

namespace StartComp.UserInterface
{
	/// <summary>
	/// Applies a message filtering on WM_MOUSEWHEEL, to dispatch it to the
	/// window under the mouse cursor.
	/// </summary>
	public sealed class MouseWheelMessageFilter : IMessageFilter
	{
		/// <summary>
		/// The WM_MOUSEWHEEL window message.
		/// </summary>
		private const int WmMouseWheel = 0x020A;

		/// <summary>
		/// Interim message filtering, WM_MOUSEWHEEL.
		/// </summary>
		/// <param name="m">The window message.</param>
		/// <returns>true if filtered, else false.</returns>
		public bool PreFilterMessage(ref Message m)
		{
			// The wheel message's LParam holds the cursor position in screen coordinates, which is
			// why it can be passed straight to WindowFromPoint.
			if ( m.Msg == WmMouseWheel )
			{
				System.Drawing.Point cursorPoint = NativeMethods.LParamToPoint(m.LParam);
				System.IntPtr windowAtPoint = NativeMethods.WindowFromPoint(cursorPoint);
				// The message is only forwarded when the window under the cursor is a different
				// control of this application. Skipping m.HWnd stops a window from forwarding to
				// itself in a loop.
				if ((windowAtPoint != System.IntPtr.Zero) &&
					(windowAtPoint != m.HWnd) &&
					(Control.FromHandle(windowAtPoint) != null))
				{
					NativeMethods.SendMessage(windowAtPoint, (uint)m.Msg, m.WParam, m.LParam);
					
					// Returning true swallows the original message, so it is not handled twice.
					return true;
				}
			}

			return false;
		}
	}
}
