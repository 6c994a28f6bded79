namespace Microsoft.WindowsAPICodePack.Taskbar
{
    /// <summary>
    /// Describes input values of SHAddToRecentDocs.
    /// </summary>
    internal enum ShellAddToRecentDocs
    {
        /// <summary>
        /// A pointer to an ITEMIDLIST structure that identifies an
        /// item contained in the Shell's namespace.  The item is
        /// typically one that represents the path of a file that
        /// the user has opened.
        /// </summary>
        Pidl = 0x00000001,

        /// <summary>
        /// A pointer to a string that contains the path and
        /// file name of a document. The string can be a Unicode
        /// or ANSI string, depending on whether Unicode is enabled.
        /// </summary>
        PathA = 0x00000002,

        /// <summary>
        /// Windows 7: A pointer to a string that contains the 
        /// path and file name of a document. The string can be 
        /// a Unicode or ANSI string, depending on whether Unicode
        /// is enabled.
        /// </summary>
        PathW = 0x00000003,

        /// <summary>
        /// Windows 7: A pointer to a SHARDAPPIDINFO structure
        /// that contains the item's IDList and the AppUserModelID
        /// of the application that should be associated with the item.
        /// </summary>
        AppIdInfo = 0x00000004,

        /// <summary>
        /// Windows 7: A pointer to a SHARDAPPIDINFOIDLIST structure
        /// that contains the item's IDList and the AppUserModelID of
        /// the Shell link's application user model ID (AppUserModelID)
        /// that should be associated with the item.
        /// </summary>
        AppIdInfoIdList = 0x00000005,

        /// <summary>
        /// Windows 7: A pointer to an IShellLink instance that represents
        /// the parsing name and AppUserModelID of the item.  
        /// If the IShellLink instance does not have a title set,
        /// the system will use the IShellLink instance's file name.
        /// </summary>
        Link = 0x00000006,

        /// <summary>
        /// Windows 7: A pointer to an SHARDAPPIDINFOLINK structure
        /// that contains an IShellLink interface and the AppUserModelID of
        /// the Shell link's application user model ID (AppUserModelID)
        /// that should be associated with the item.
        /// </summary>
        AppIdInfoLink = 0x00000007
    }
}
