namespace StartComp.Tools
{
	/// <summary>
	/// Contains functions which manipulate sizes of a file/item
	/// </summary>
	public static class SizeString
	{
		private const long Kilobyte = 1024;
		private const long Megabyte = 1048576;
		private const long Gigabyte = 1073741824;

		/// <summary>
		/// Gets a user-friendly display-ready string of size using appropriate
		/// units.
		/// </summary>
		/// <param name="sizeToFormat">The size in bytes to use to compute value.</param>
		/// <returns>The appropriate representation of the size.</returns>
		public static string GetSizeString(long sizeToFormat)
		{
			long numericalSize = 0;
			string unit = string.Empty;

			// The comparisons are strictly greater than, so exactly 1024 bytes shows "1024 B" and
			// 1048576 shows "1024 KB".
			if (sizeToFormat > Gigabyte)
			{
				// Integer division truncates the value, so 1.9 GB shows as "1 GB".
				numericalSize = sizeToFormat / Gigabyte;
				unit = "GB";
			}
			else if (sizeToFormat > Megabyte)
			{
				numericalSize = sizeToFormat / Megabyte;
				unit = "MB";
			}
			else if (sizeToFormat > Kilobyte)
			{
				numericalSize = sizeToFormat / Kilobyte;
				unit = "KB";
			}
			else
			{
				numericalSize = sizeToFormat;
				unit = "B";
			}

			// The format of value, space and unit is what GetSizeLong splits on.
			return StrHlp.FormatCC("{0} {1}", numericalSize, unit);
		}

		/// <summary>
		/// Gets a number from the user-friendly display-ready string of size 
		/// using appropriate units.
		/// </summary>
		/// <param name="sizeToFormat">The size string to use to compute the actual
		/// number of bytes.</param>
		/// <returns>The actual number of bytes</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage(
			"Microsoft.Design",
			"CA1031:DoNotCatchGeneralExceptionTypes")]
		public static long GetSizeLong(string sizeToFormat)
		{
			long numericalSize = -1;
			string unit;

			// Input with no space leaves sizes with one element, so sizes[1] throws
			// IndexOutOfRangeException.
			string[] sizes = sizeToFormat.Split(" ".ToCharArray(), 2);
			bool result = long.TryParse(sizes[0], out numericalSize);
			if (result == false)
			{
				// A number that does not parse counts as zero bytes, whatever the unit.
				numericalSize = 0;
			}
			unit = sizes[1];

			if (unit == "GB")
			{
				// Truncated values cannot be recovered, so "1 GB" always becomes exactly
				// 1073741824.
				numericalSize = numericalSize * Gigabyte;
			}
			else if (unit == "MB")
			{
				numericalSize = numericalSize * Megabyte;
			}
			else if (unit == "KB")
			{
				numericalSize = numericalSize * Kilobyte;
			}

			return numericalSize;
		}
	}
}
