using System.Drawing;

namespace StartComp.Tools
{
	/// <summary>
	/// Scales sizes laid out for 96 dpi to the screen's dpi.
	/// </summary>
	public static class DpiHlp
	{
		/// <summary>
		/// Returns the given height, laid out for 96 dpi, at the screen's vertical dpi.
		/// </summary>
		public static int CalcHeight(int height)
		{
			using (Graphics graphics = Graphics.FromHwnd(System.IntPtr.Zero))
			{
				return (int)(height * graphics.DpiY / 96f);
			}
		}
	}
}
