// Stand-in for the Windows API Code Pack (Microsoft.WindowsAPICodePack.Shell), written for StartComp:
// a shell object is just the path it was parsed from.
namespace Microsoft.WindowsAPICodePack.Shell
{
    /// <summary>
    /// A file system item, named by its path.
    /// </summary>
    public class ShellObject
    {
        private ShellObject(string parsingName)
        {
            this.ParsingName = parsingName;
        }

        /// <summary>
        /// Gets the item handed to <see cref="ShellLink"/>. The stand-in has no native shell item:
        /// the object itself carries the path.
        /// </summary>
        public ShellObject NativeShellItem2
        {
            get { return this; }
        }

        internal string ParsingName { get; private set; }

        public static ShellObject FromParsingName(string parsingName)
        {
            return new ShellObject(parsingName);
        }
    }
}
