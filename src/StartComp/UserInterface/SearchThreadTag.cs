using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using StartComp.Controls;
using StartComp.Tools;
using StartComp.Properties;

namespace StartComp.UserInterface
{
	/// <summary>
	/// Provides information for search in background.
	/// </summary>
	public sealed class SearchThreadTag
	{
		#region Data member declarations
		/// <summary>
		/// Captures the directory to be searched in.
		/// </summary>
		private string searchDirectory;

		/// <summary>
		/// Captures the file names to search.
		/// </summary>
		private List<string> fileNames;

		/// <summary>
		/// Captures if the search should be in subdirectories.
		/// </summary>
		private bool includeSubdirectories;

		/// <summary>
		/// True if the match should be newern than the correspondent object in the tag.
		/// </summary>
		private bool isNewerThan;

		/// <summary>
		/// The time to compare with.
		/// </summary>
		private System.DateTime newerThan;

		/// <summary>
		/// True if the match should be older than the correspondent object in the tag.
		/// </summary>
		private bool isOlderThan;

		/// <summary>
		/// The time to compare with.
		/// </summary>
		private System.DateTime olderThan;

		/// <summary>
		/// True if the match should include the statement in the tag.
		/// </summary>
		private bool isContaining;

		/// <summary>
		/// The statement to compare with.
		/// </summary>
		private string containingText;

		/// <summary>
		///  The encoding for the statement to compare with.
		/// </summary>
		private Encoding encoding;

		/// <summary>
		/// The encoded bytes of the statement to compare with.
		/// </summary>
		private byte[] containingBytes;

		/// <summary>
		/// The 'DirectoryInfo' object of the directory to be searched in.
		/// </summary>
		private DirectoryInfo searchDirectoryInfo;

		/// <summary>
		/// List with found 'FileSystemInfo' objects.
		/// </summary>
		private List<FileSystemInfo> foundFileSystemInfo;
		#endregion

		#region Constructor and general methods
		/// <summary>
		/// Initializes a new instance of the SearchThreadTag class.
		/// </summary>
		public SearchThreadTag(string searchDirectory, List<string> fileNames, bool includeSubdirectories,
			bool isNewerThan, System.DateTime newerThan, bool isOlderThan, System.DateTime olderThan,
			bool isContaining, string containingText, Encoding encoding)
		{
			this.searchDirectory = searchDirectory;
			this.fileNames = fileNames;
			this.includeSubdirectories = includeSubdirectories;
			this.isNewerThan = isNewerThan;
			this.newerThan = newerThan;
			this.isOlderThan = isOlderThan;
			this.olderThan = olderThan;
			this.isContaining = isContaining;
			this.containingText = containingText;
			this.encoding = encoding;
			this.containingBytes = null;
			this.searchDirectoryInfo = null;
			this.foundFileSystemInfo = new List<FileSystemInfo>();
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets the directory to be searched in.
		/// </summary>
		public string SearchDirectory
		{
			get
			{
				return searchDirectory;
			}
		}

		/// <summary>
		/// Gets if the search should be in subdirectories.
		/// </summary>
		public bool IncludeSubdirectories
		{
			get
			{
				return includeSubdirectories;
			}
		}

		/// <summary>
		/// Gets the file names to search.
		/// </summary>
		public List<string> FileNames
		{
			get
			{
				return fileNames;
			}
		}

		/// <summary>
		/// Gets true if the match should be newern than the correspondent object in the tag.
		/// </summary>
		public bool IsNewerThan
		{
			get
			{
				return isNewerThan;
			}
		}

		/// <summary>
		/// Gets the time to compare with.
		/// </summary>
		public System.DateTime NewerThan
		{
			get
			{
				return newerThan;
			}
		}

		/// <summary>
		/// Gets true if the match should be older than the correspondent object in the tag.
		/// </summary>
		public bool IsOlderThan
		{
			get
			{
				return isOlderThan;
			}
		}

		/// <summary>
		/// Gets the time to compare with.
		/// </summary>
		public System.DateTime OlderThan
		{
			get
			{
				return olderThan;
			}
		}

		/// <summary>
		/// Gets true if the match should include the statement in the tag.
		/// </summary>
		public bool IsContaining
		{
			get
			{
				return isContaining;
			}
		}

		/// <summary>
		/// Gets the statement to compare with.
		/// </summary>
		public string ContainingText
		{
			get
			{
				return containingText;
			}
		}

		/// <summary>
		/// Gets the encoding for the statement to compare with.
		/// </summary>
		public Encoding Encoding
		{
			get
			{
				return encoding;
			}
		}

		/// <summary>
		/// Gets the encoded bytes of the statement to compare with.
		/// </summary>
		public byte[] ContainingBytes
		{
			get
			{
				return containingBytes;
			}
		}

		/// <summary>
		/// Gets the 'DirectoryInfo' object of the directory to be searched in.
		/// </summary>
		public DirectoryInfo SearchDirectoryInfo
		{
			get
			{
				return searchDirectoryInfo;
			}
		}
		#endregion
		
		#region Member methods
		/// <summary>
		/// Checks if this 'FileSystemInfo' matches all conditions in the tag.
		/// </summary>
		/// <param name="fileSystemInfo">
		/// This is the file system info matching the conditions.
		/// </param>
		/// <returns>The equality as 'bool'.</returns>
		public bool MatchesTagConditions(FileSystemInfo fileSystemInfo)
		{
			bool matches = true;

			if (matches && this.IsNewerThan)
			{
				// Both limits are inclusive: a file written exactly at the newer-than or
				// older-than time still matches.
				matches = fileSystemInfo.LastWriteTime >= this.NewerThan;
			}

			if (matches && this.IsOlderThan)
			{
				matches = fileSystemInfo.LastWriteTime <= this.OlderThan;
			}

			// The content check comes last because it opens and reads the file. The cheaper time
			// checks can rule a file out first.
			if (matches && this.IsContaining)
			{
				matches = FileContainsBytes(fileSystemInfo);
			}

			return matches;
		}

		/// <summary>
		/// Checks if search can be started.
		/// If not, a message box is shown with information.
		/// </summary>
		/// <returns>True means search can be startet.</returns>
		public bool CheckCanStartSearching()
		{
			// A path shorter than three characters is rejected even if it exists. A full drive
			// root needs at least three, as in C:\.
			if (this.SearchDirectory.Length < 3 || !Directory.Exists(this.SearchDirectory))
			{
				Messager.ShowInfoTaskDialog(
					Resources.infoDirDoesNotExistInstruction,
					Resources.infoDirDoesNotExistText);

				return false;
			}

			if (this.FileNames.Count <= 0)
			{
				Messager.ShowInfoTaskDialog(
					Resources.infoFilenameInvalidInstruction,
					Resources.infoFilenameInvalidText);

				return false;
			}

			if (this.IsContaining)
			{
				if (string.IsNullOrEmpty(this.ContainingText))
				{
					Messager.ShowInfoTaskDialog(
						Resources.infoContainingInvalidInstruction,
						Resources.infoContainingInvalidText);

					return false;
				}

				try
				{
					// The search text is encoded once here. FileContainsBytes depends on this, so
					// this method must run before the search starts.
					this.containingBytes = this.Encoding.GetBytes(this.ContainingText);
				}
				catch (EncoderFallbackException)
				{
					Messager.ShowInfoTaskDialog(
						Resources.infoCanNotConvertBytesInstruction,
						Resources.infoCanNotConvertBytesText);

					return false;
				}
			}

			// try to create the directory info
			try
			{
				this.searchDirectoryInfo = new DirectoryInfo(this.SearchDirectory);
			}
			catch (System.Exception except)
			{
				Messager.ShowErrorTaskDialog(except.Message);

				return false;
			}

			return true;
		}

		/// <summary>
		/// Searches with 'DirectoryInfo.GetFileSystemInfos' and applies the conditions
		/// regarding the tag properties.
		/// </summary>
		/// <param name="worker">The 'BackgroundWorkerEx' object to search in.</param>
		/// <param name="directoryInfo">The 'DirectoryInfo' object to search.</param>
		public void SearchFileSystemInfo(BackgroundWorkerEx worker, DirectoryInfo directoryInfo)
		{
			// report for each directory searched
			worker.ReportProgress(0, directoryInfo.FullName);

			// One pattern at a time. A file that matches several patterns is added once for each
			// of them.
			foreach ( string fileName in this.FileNames )
			{
				// perform the cancellation pending check for early cancellation
				if ( worker.CancellationPending )
				{
					return;
				}

				// search ...
				try
				{
					// Folders also match the pattern. With the content condition set,
					// FileContainsBytes rejects them.
					FileSystemInfo[] containedFileSystemInfos =
						directoryInfo.GetFileSystemInfos(fileName);

					// add 'FileSystemInfo's to list in tag ...
					foreach ( FileSystemInfo fileSystemInfo in containedFileSystemInfos )
					{
						// perform the cancellation pending check for early cancellation
						if ( worker.CancellationPending )
						{
							return;
						}

						if (this.MatchesTagConditions(fileSystemInfo))
						{
							this.AddFoundFileSystemInfo(fileSystemInfo);
						}
					}
				}
				catch ( System.UnauthorizedAccessException )
				{
					// ignore
				}
			}

			// if to search subdirectories, do so ...
			if ( this.IncludeSubdirectories )
			{
				try
				{
					DirectoryInfo[] containedDirectories = directoryInfo.GetDirectories();

					// do the processing for each directory info found ...
					foreach ( DirectoryInfo directory in containedDirectories )
					{
						// perform the cancellation pending check for early cancellation
						if ( worker.CancellationPending )
						{
							return;
						}

						// do the recursive search on subdirectories ...
						SearchFileSystemInfo(worker, directory);
					}
				}
				catch ( System.UnauthorizedAccessException )
				{
					// ignore
				}
			}
		}

		/// <summary>
		/// Sorts the found 'FileSystemInfo' objects.
		/// </summary>
		/// <param name="worker">The 'BackgroundWorkerEx' object to report progress to.</param>
		public void SortFoundFileSystemInfo(BackgroundWorkerEx worker)
		{
			worker.ReportProgress(0, Resources.searchResultsSorting);

			// Sorts without taking the lock, so no other thread may add items while sorting.
			this.foundFileSystemInfo.Sort(new SearchComparer());
		}

		/// <summary>
		/// Adds a 'FileSystemInfo' for a search result.
		/// </summary>
		/// <param name="fileSystemInfo">The found 'FileSystemInfo' object.</param>
		public void AddFoundFileSystemInfo(FileSystemInfo fileSystemInfo)
		{
			// Results are guarded by the list's own lock, because the UI can take them while the
			// worker is still adding.
			lock (this.foundFileSystemInfo)
			{
				this.foundFileSystemInfo.Add(fileSystemInfo);
			}
		}

		/// <summary>
		/// Get the search results and clears the list in here.
		/// </summary>
		/// <returns>The found 'FileSystemInfo' objects.</returns>
		public List<FileSystemInfo> RetrieveFoundFileSystemInfo()
		{
			List<FileSystemInfo> fileSystemInfos = new List<FileSystemInfo>();

			lock ( this.foundFileSystemInfo )
			{
				fileSystemInfos.AddRange(this.foundFileSystemInfo);
				// Each call hands over only the results found since the previous call.
				this.foundFileSystemInfo.Clear();
			}

			return fileSystemInfos;
		}

		/// <summary>
		/// Performs the match.
		/// </summary>
		/// <param name="fileSystemInfo">The file to search in.</param>
		/// <returns>True means found.</returns>
		private bool FileContainsBytes(FileSystemInfo fileSystemInfo)
		{
			FileInfo fileInfo = fileSystemInfo as FileInfo;

			if (fileInfo == null)
			{
				return false;
			}

			// Block size. The buffer is bigger by the pattern length minus one, so a match that
			// crosses two blocks is still found. For a 5-byte pattern the buffer is 4100 bytes.
			int bytesLength = 4096;

			// A pattern that is empty or longer than one block is never searched for and reports
			// no match.
			if (this.ContainingBytes.Length >= 1 &&
				this.ContainingBytes.Length <= bytesLength)
			{
				byte[] bytes = new byte[this.ContainingBytes.Length - 1 + bytesLength];

				try
				{
					using (FileStream fileStream = new FileStream(fileSystemInfo.FullName, FileMode.Open, FileAccess.Read))
					{
						int bytesToSearch = fileStream.Read(bytes, 0, bytes.Length);

						while (true)
						{
							// Number of start positions where the whole pattern still fits, e.g.
							// 4100 - 5 + 1 = 4096.
							int maxIterations = bytesToSearch - this.ContainingBytes.Length + 1;

							for (int iTest = 0; iTest < maxIterations; iTest++)
							{
								int jTest = 0;

								for (jTest = 0; jTest < this.ContainingBytes.Length; jTest++)
								{
									if (bytes[iTest + jTest] != this.ContainingBytes[jTest])
									{
										break;
									}
								}

								if (jTest == this.ContainingBytes.Length)
								{
									return true;
								}
							}

							// Once the stream has been read to its end, the last block has been
							// searched.
							if (fileStream.Position >= fileStream.Length)
							{
								break;
							}

							// reset bytes to search, which becomes zero at the start
							bytesToSearch = 0;

							// copy the remainder to the first bytes ...
							for (int iCopy = 0; iCopy < this.ContainingBytes.Length - 1; iCopy++)
							{
								// The last pattern-length-minus-one bytes of a full read are
								// carried to the front. This assumes the previous read filled the
								// whole buffer.
								bytes[iCopy] = bytes[bytesLength + iCopy];
							}

							// ... and read the next block behind the remainder
							bytesToSearch +=
								(this.ContainingBytes.Length - 1) +
								fileStream.Read(bytes, this.ContainingBytes.Length - 1, bytesLength);
						}
					}
				}
				catch (System.Exception)
				{
					// ignore
				}
			}

			return false;
		}
		#endregion
	}
}
