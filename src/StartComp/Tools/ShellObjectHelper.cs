using System.Runtime.InteropServices;
using Microsoft.WindowsAPICodePack.Shell;

namespace StartComp.Tools
{
	/// <summary>
	/// Contains several methods which operate with the target either in the form
	/// of a <see cref="Microsoft.WindowsAPICodePack.Shell.ShellObject"/> or the objects path.
	/// </summary>
	public static class ShellObjectHelper
	{
		private const string VerbProperties = "properties";

		/// <summary>
		/// Parses a lnk 
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public static string GetTargetLocationFromLnk(string fileName)
		{
			// FromParsingName throws for a path it cannot parse, so the null check covers only a
			// null result.
			ShellObject shellObject = ShellObject.FromParsingName(fileName);
			if (shellObject != null)
			{
				// This wraps the native shell item as a link. If the file is not a shortcut, the
				// target may be empty or missing.
				ShellLink shellLink = new ShellLink(shellObject.NativeShellItem2);
				if (shellLink != null)
				{
					return shellLink.TargetLocation;
				}
			}

			return string.Empty;
		}

		/// <summary>
		/// Returns the name a shortcut is shown with: its file name without the .lnk extension.
		/// </summary>
		public static string GetNameFromLnk(string fileName)
		{
			return System.IO.Path.GetFileNameWithoutExtension(fileName);
		}

		/// <summary>
		/// Shows the Windows properties dialogbox for a file supplied as args
		/// </summary>
		/// <param name="fileName">The file whose properties need to be shown.</param>
		public static void ShowFileProperties(string fileName)
		{
			NativeMethods.SHELLEXECUTEINFO info = new NativeMethods.SHELLEXECUTEINFO();
			info.cbSize = Marshal.SizeOf(info);
			info.lpVerb = VerbProperties;
			info.lpFile = fileName;
			info.nShow = NativeMethods.SW_SHOW;
			// SEE_MASK_INVOKEIDLIST is needed for the "properties" verb to open the shell's
			// Properties sheet. The result of the call is ignored.
			info.fMask = NativeMethods.SEE_MASK_INVOKEIDLIST;
			NativeMethods.ShellExecuteEx(ref info);
		}
	}
}
