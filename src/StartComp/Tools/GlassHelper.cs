using System;
using System.Windows.Forms;
using System.Drawing;
using StartComp.Exceptions;
using Microsoft.Win32;

namespace StartComp.Tools
{
	/// <summary>
	/// Provides basic Windows Vista glass capabilities. Use this class as a reference
	/// to integrate glass into your own windows.
	/// </summary>
	public static class GlassHelper
	{
		/// <summary>
		/// Provides a function to handle background painting (an extra paint event).
		/// </summary>
		internal class HandleBackground
		{
			private Margins margins;

			/// <summary>
			/// Public constructor
			/// </summary>
			public HandleBackground(Form form, Margins m)
			{
				margins = m;
				// The subscription ties this object's lifetime to the form, which is why the
				// caller does not need to keep a reference.
				form.Paint += new PaintEventHandler(FormPaint);
			}

			/// <summary>
			/// Executes when the Form's Paint event is fired.
			/// </summary>
			/// <param name="sender"></param>
			/// <param name="e"></param>
			private void FormPaint(object sender, PaintEventArgs e)
			{
				// With glass over the whole form, clearing it to black lets DWM show glass across
				// the entire client area.
				if (margins.IsMarginless)
				{
					e.Graphics.Clear(Color.Black);
				}
				else
				{
					Form theForm = (Form)sender;

					// Only the margin strips are painted black, since black pixels are the ones
					// DWM renders as glass. The centre of the client area is left for normal
					// painting.
					Rectangle[] rectanglesForBlackBrush = {
						new Rectangle(0, 0, theForm.ClientSize.Width, margins.Top),
						new Rectangle(theForm.ClientSize.Width - margins.Right, 0, margins.Right, theForm.ClientSize.Height),
						new Rectangle(0, theForm.ClientSize.Height - margins.Bottom, theForm.ClientSize.Width, margins.Bottom),
						new Rectangle(0, 0, margins.Left, theForm.ClientSize.Height)
					};

					e.Graphics.FillRectangles(Brushes.Black, rectanglesForBlackBrush);
				}
			}
		}

		/// <summary>
		/// Calls the needed function to paint complete glass, including background.
		/// </summary>
		/// <param name="form">The form to paint.</param>
		/// <param name="margins">The margins to use.</param>
		public static void HandleBackgroundPainting(Form form, Margins margins)
		{
			// The instance is not kept, because the Paint subscription keeps it alive.
			new HandleBackground(form, margins);
		}

		/// <summary>
		/// Calls the needed function to paint glass.
		/// </summary>
		/// <param name="form">The form to paint.</param>
		/// <param name="margins">The margins to use.</param>
		public static void EnableGlassFrame(Form form, Margins margins)
		{
			// Reading form.Handle forces the window handle to be created if it does not exist yet.
			InternalGlassFrame(form.Handle, margins);
		}

		/// <summary>
		/// Sets the extended window frame. Provides Glass capabilities to a window.
		/// </summary>
		/// <param name="hwnd">The form whose handle should be used to make the call.</param>
		/// <param name="margins">The margins to apply. Provided by a call to <see cref="GlassHelper.EnableGlassFrame"/>.</param>
		private static void InternalGlassFrame(IntPtr hwnd, Margins margins)
		{
			// On systems before Vista, or with composition off, this quietly does nothing instead
			// of failing.
			if (OSSupport.IsVistaOrBetter == false || OSSupport.IsCompositionEnabled == false)
			{
				return;
			}
			
			// Extend the frame across the whole form.
			if (NativeMethods.DwmExtendFrameIntoClientArea(hwnd, ref margins) != 0)
			{
				// A non-zero HRESULT from DWM is turned into an exception, so callers must handle
				// it even after the checks above pass.
				throw new DwmCompositionException();
			}
		}
	}
}
