using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace StartComp.UserInterface
{
	/// <summary>
	/// Implements a file system comparer class to generate a sorted list.
	/// </summary>
	public sealed class SearchComparer : IComparer<FileSystemInfo>
	{
		#region Data member declarations
		/// <summary>
		/// The object for doing the comparing.
		/// </summary>
		private CaseInsensitiveComparer objectCompare;
		#endregion

		#region Constructor and properties
		/// <summary>
		/// Initializes a new instance of the SearchComparer class.
		/// </summary>
		public SearchComparer()
		{
			this.objectCompare = new CaseInsensitiveComparer(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Gets the 'CaseInsensitiveComparer' object.
		/// </summary>
		private CaseInsensitiveComparer ObjectCompare
		{
			get
			{
				return this.objectCompare;
			}
		}
		#endregion

		#region Implementation of interface 'IComparer<FileSystemInfo>'
		/// <summary>
		/// Compares the two objects passed using the file system names.
		/// </summary>
		/// <param name="fileSystemInfoX">First 'FileSystemInfo' object to be compared.</param>
		/// <param name="fileSystemInfoY">Second 'FileSystemInfo' object to be compared.</param>
		/// <returns>The result of the comparison. Zero if equal, otherwise positive or negative.</returns>
		public int Compare(FileSystemInfo fileSystemInfoX, FileSystemInfo fileSystemInfoY)
		{
			int compareResult = 0;

			// The directory flag is tested bitwise because a directory's attributes can also carry
			// other flags, such as Hidden.
			bool foundXIsDirectory = (fileSystemInfoX.Attributes & FileAttributes.Directory) == FileAttributes.Directory;
			bool foundYIsDirectory = (fileSystemInfoY.Attributes & FileAttributes.Directory) == FileAttributes.Directory;

			// Compare the objects
			if (foundXIsDirectory && !foundYIsDirectory)
			{
				// Put X above Y if it is a directory while Y is not
				compareResult = -1;
			}
			else if (!foundXIsDirectory && foundYIsDirectory)
			{
				// Put Y above X if it is a directory while X is not
				compareResult = 1;
			}
			else
			{
				// None or both of them is a directory, compare file system names by names and if they
				// are equal by their last write times ...
				compareResult = ObjectCompare.Compare(fileSystemInfoX.Name, fileSystemInfoY.Name);
				if (compareResult == 0)
				{
					// Entries with the same name, for example from different folders, are then
					// ordered by last write time, oldest first.
					compareResult = ObjectCompare.Compare(fileSystemInfoX.LastWriteTime, fileSystemInfoY.LastWriteTime);
				}
			}

			return compareResult;
		}
		#endregion
	}
}
