#region
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.InteropServices;
#endregion

namespace StartComp.Tools
{
	/// <summary>
	/// Uses the traditional Windows API to extract the icons of files.
	/// </summary>
	public static class ExtractIcon
	{
		/// <summary>
		/// Get a large icon for the file.
		/// </summary>
		/// <param name="fileSystemInfo">The file whose icon is required.</param>
		/// <returns>An <see cref="System.Drawing.Icon"/> object.</returns>
		public static Icon GetIconLarge(FileSystemInfo fileSystemInfo)
		{
			// Stays null when the shell call fails or the handle cannot be wrapped, so callers
			// must check for null.
			Icon systemIcon = null;
			NativeMethods.SHFILEINFO shFileInfo = new NativeMethods.SHFILEINFO();

			// Only SHGFI_ICON is passed, so the shell returns its default large icon size for the
			// file.
			IntPtr retval = NativeMethods.SHGetFileInfo(fileSystemInfo.FullName, 0,
				ref shFileInfo, (uint)Marshal.SizeOf(typeof(NativeMethods.SHFILEINFO)),
				NativeMethods.SHGFI_ICON);

			if (retval != IntPtr.Zero)
			{
				try
				{
					// The clone is taken before DestroyIcon so the returned Icon does not depend
					// on the native handle that is freed on the next line.
					systemIcon = (Icon)Icon.FromHandle(shFileInfo.hIcon).Clone();
					NativeMethods.DestroyIcon(shFileInfo.hIcon);
				}
				catch (ArgumentException)
				{
					systemIcon = null;
				}
			}
			
			return systemIcon;
		}

		/// <summary>
		/// Get a medium icon for the file.
		/// </summary>
		/// <param name="fileSystemInfo">The file whose icon is required.</param>
		/// <returns>An <see cref="System.Drawing.Icon"/> object.</returns>
		public static Icon GetIconMedium(FileSystemInfo fileSystemInfo)
		{
			Icon systemIcon = null;
			NativeMethods.SHFILEINFO shFileInfo = new NativeMethods.SHFILEINFO();

			IntPtr retval = NativeMethods.SHGetFileInfo(fileSystemInfo.FullName, 0,
				ref shFileInfo, (uint)Marshal.SizeOf(typeof(NativeMethods.SHFILEINFO)),
				NativeMethods.SHGFI_ICON);
			
			if (retval != IntPtr.Zero)
			{
				try
				{
					// The clone has to come before DestroyIcon; FromHandle alone wraps the handle,
					// which the next call frees.
					systemIcon = (Icon)Icon.FromHandle(shFileInfo.hIcon).Clone();
					// We clone this because for some reason the resulting bitmap
					// can only be saved to a .png file with a bunch of zeroes.
					// Cloning fixes this. Why? No clue.
					NativeMethods.DestroyIcon(shFileInfo.hIcon);
				}
				catch (ArgumentException)
				{
					systemIcon = null;
				}
			}
			
			if (systemIcon == null)
			{
				return null;
			}
			// The large shell icon is scaled down to 24x24. For example, a 32x32 icon is drawn at
			// 24x24 starting at 0,0.
			return MakeIcon(systemIcon.ToBitmap(), 24, true);
		}

		/// <summary>
		/// Get a small icon for the file.
		/// </summary>
		/// <param name="fileSystemInfo">The file whose icon is required.</param>
		/// <returns>An <see cref="System.Drawing.Icon"/> object.</returns>
		public static Icon GetIconSmall(FileSystemInfo fileSystemInfo)
		{
			Icon systemIcon = null;
			NativeMethods.SHFILEINFO shFileInfo = new NativeMethods.SHFILEINFO();

			IntPtr retval = NativeMethods.SHGetFileInfo(fileSystemInfo.FullName, 0,
				ref shFileInfo, (uint)Marshal.SizeOf(typeof(NativeMethods.SHFILEINFO)),
				NativeMethods.SHGFI_ICON | NativeMethods.SHGFI_SMALLICON);

			if (retval != IntPtr.Zero)
			{
				try
				{
					systemIcon = (Icon)Icon.FromHandle(shFileInfo.hIcon).Clone();
					NativeMethods.DestroyIcon(shFileInfo.hIcon);
				}
				catch (ArgumentException)
				{
					systemIcon = null;
				}
			}
			
			return systemIcon;
		}

		/// <summary>
		/// Get a <b>medium</b> <see cref="System.Drawing.Bitmap"/> for the file from fileName with index.
		/// </summary>
		/// <param name="fileNameWithIndex">The file (with index) whose icon is required.</param>
		/// <returns>An <see cref="System.Drawing.Bitmap"/> object.</returns>
		public static Bitmap GetBitmapIndexedMedium(string fileNameWithIndex)
		{
			Bitmap systemIcon = null;
			// Yields null when the string has no comma or the extraction finds nothing; the null
			// is passed on unchanged.
			Icon icon = ExtractIcon.GetIconIndexedMedium(fileNameWithIndex);
			if (icon != null)
			{
				systemIcon = icon.ToBitmap();
			}
			
			return systemIcon;
		}

		/// <summary>
		/// Get a <b>large</b> <see cref="System.Drawing.Bitmap"/> for the file from fileName with index.
		/// </summary>
		/// <param name="fileNameWithIndex">The file (with index) whose icon is required.</param>
		/// <returns>An <see cref="System.Drawing.Bitmap"/> object.</returns>
		public static Bitmap GetBitmapIndexedLarge(string fileNameWithIndex)
		{
			Bitmap systemIcon = null;
			Icon icon = ExtractIcon.GetIconIndexedLarge(fileNameWithIndex);
			if (icon != null)
			{
				systemIcon = icon.ToBitmap();
			}
			
			return systemIcon;
		}

		/// <summary>
		/// Get a <b>medium</b> icon for the file from fileName with index.
		/// </summary>
		/// <param name="fileNameWithIndex">The file (with index) whose icon is required.</param>
		/// <returns>An <see cref="System.Drawing.Icon"/> object.</returns>
		public static Icon GetIconIndexedMedium(string fileNameWithIndex)
		{
			Icon systemIcon = GetIconFromFileWithIndex(fileNameWithIndex);
			if (systemIcon != null)
			{
				// The extracted large icon is rescaled to 24 pixels square with its aspect ratio
				// kept, just as GetIconMedium does for files.
				systemIcon = MakeIcon(systemIcon.ToBitmap(), 24, true);
			}
			
			return systemIcon;
		}

		/// <summary>
		/// Get a <b>large</b> icon for the file from fileName with index.
		/// </summary>
		/// <param name="fileNameWithIndex">The file (with index) whose icon is required.</param>
		/// <returns>An <see cref="System.Drawing.Icon"/> object.</returns>
		public static Icon GetIconIndexedLarge(string fileNameWithIndex)
		{
			return GetIconFromFileWithIndex(fileNameWithIndex);
		}

		/// <summary>
		/// Gets an Icon object from the fileNameWithIndex string.
		/// </summary>
		/// <param name="fileNameWithIndex">The file (with index) whose icon is required.</param>
		/// <returns>An <see cref="System.Drawing.Icon"/> object.</returns>
		public static Icon GetIconFromFileWithIndex(string fileNameWithIndex)
		{
			Icon systemIcon = null;
			// call ExtractIcon
			IntPtr[] hIconLarge = { IntPtr.Zero };
			IntPtr[] hIconSmall = { IntPtr.Zero };
			// The string is split at the last comma, so "shell32.dll,3" gives file "shell32.dll"
			// and index 3, and a comma in the path stays in the file name. Input without a comma
			// returns null.
			int lastComma = fileNameWithIndex.LastIndexOf(',');
			string[] icoArray = lastComma < 0 ? new string[] { fileNameWithIndex }
				: new string[] { fileNameWithIndex.Substring(0, lastComma), fileNameWithIndex.Substring(lastComma + 1) };
			if (icoArray.Length == 2)
			{
				string fileName = icoArray[0];
				// A non-numeric index throws FormatException, which is not caught here. The catch
				// below handles only ArgumentException.
				int icoIndex = Convert.ToInt32(icoArray[1], System.Globalization.CultureInfo.CurrentCulture);
				try
				{
					uint res = NativeMethods.ExtractIconEx(fileName, icoIndex, hIconLarge, hIconSmall, 1);
					// A single icon is requested (count 1), and only the large handle is used. The
					// small one is requested just so it can be freed.
					if ((res > 0) && (hIconLarge.Length == 1))
					{
						// The clone is taken before the finally block destroys both handles, so
						// the returned Icon is still usable after they are released.
						systemIcon = (Icon)Icon.FromHandle(hIconLarge[0]).Clone();
					}
				}
				catch (ArgumentException)
				{
					systemIcon = null;
				}
				finally
				{
					// Release resources
					foreach (IntPtr ptr in hIconSmall)
					{
						if (ptr != IntPtr.Zero)
						{
							NativeMethods.DestroyIcon(ptr);
						}
					}
					// Both arrays are released in the finally block so the native handles are
					// freed even when cloning throws.
					foreach (IntPtr ptr in hIconLarge)
					{
						if (ptr != IntPtr.Zero)
						{
							NativeMethods.DestroyIcon(ptr);
						}
					}
					Array.Clear(hIconSmall, 0, hIconSmall.Length);
					Array.Clear(hIconLarge, 0, hIconLarge.Length);
				}
			}
			return systemIcon;
		}

		/// <summary>
		/// Converts Image to another resolution.
		/// </summary>
		/// <param name="img">The image to convert.</param>
		/// <param name="size">The size of the new icon.</param>
		/// <param name="keepAspectRatio">Whether to keep the aspect ratio or not.</param>
		/// <returns><see cref="System.Drawing.Icon"/> object of given size.</returns>
		public static Icon MakeIcon(Image img, int size, bool keepAspectRatio)
		{
			Bitmap square = new Bitmap(size, size);
			Graphics graphics = Graphics.FromImage(square);

			int width, height, destX, destY;

			// When the ratio is ignored or the source is square, the image fills the whole square.
			if (keepAspectRatio == false || img.Height == img.Width)
			{
				destX = destY = 0;
				width = height = size;
			}
			else
			{
				// For a 48x32 source and size 24 the ratio is 1.5, so width is 24, height is 16
				// and destY is 4. The image is centred in a transparent square.
				float ratio = (float)img.Width / (float)img.Height;
				if (ratio > 1.0)    // width larger
				{
					width = size;
					height = (int)(size / ratio);
					destX = 0;
					destY = (size - height) / 2;
				}
				else // height larger
				{
					width = (int)(size * ratio);
					height = size;
					destY = 0;
					destX = (size - width) / 2;
				}
			}

			graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
			graphics.DrawImage(img, destX, destY, width, height);
			graphics.Flush();
			graphics.Dispose();

			// The clone owns its own copy, so the handle from GetHicon and the square are released.
			IntPtr hIcon = square.GetHicon();
			Icon icon = (Icon)Icon.FromHandle(hIcon).Clone();
			NativeMethods.DestroyIcon(hIcon);
			square.Dispose();
			return icon;
		}

		/// <summary>
		/// Computes an MD5 hash for the bitmap supplied.
		/// </summary>
		/// <param name="bitmap">The bitmap whose hash is to computed.</param>
		/// <returns>A string of hexadecimal numbers which denote the hash value.</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage(
			"Microsoft.Design",
			"CA1055:UriReturnValuesShouldNotBeStrings",
			Justification = "Work around to avoid caching. The entire URI string has to be used as a key.")]
		public static string ComputeHash(Bitmap bitmap)
		{
			ImageConverter converter = new ImageConverter();
			byte[] array = new byte[1];
			// ImageConverter turns the bitmap into the bytes of an encoded image, so the hash
			// covers the encoded form and not the raw pixels.
			array = (byte[])converter.ConvertTo(bitmap, array.GetType());
			System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
			byte[] md5Hash = md5.ComputeHash(array);
			// The result is 32 uppercase hex characters with no separators.
			return BitConverter.ToString(md5Hash).Replace("-", string.Empty);
		}
	}
}
