using System.Runtime.InteropServices;

namespace StartComp.Tools
{
	/// <summary>
	/// The DWM MARGINS structure: how far the glass frame reaches into the client area.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct Margins
	{
		public int Left;
		public int Right;
		public int Top;
		public int Bottom;

		public Margins(int left, int right, int top, int bottom)
		{
			Left = left;
			Right = right;
			Top = top;
			Bottom = bottom;
		}

		/// <summary>
		/// True when the frame covers the whole window (all margins -1).
		/// </summary>
		public bool IsMarginless
		{
			get { return Left == -1 && Right == -1 && Top == -1 && Bottom == -1; }
		}
	}
}
