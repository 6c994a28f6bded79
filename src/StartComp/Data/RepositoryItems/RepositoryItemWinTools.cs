#region Usings
using System.IO;

using StartComp.Data.Base;
#endregion

namespace StartComp.Data.RepositoryItems
{
    #region RepositoryItemWinTools Class
    /// <summary>
    /// A Windows tool item in the WinTools repository.
    /// </summary>
    public sealed class RepositoryItemWinTools : RepositoryItem
    {
        #region Constructors
        /// <summary>
        /// Creates a new instance of the RepositoryItemWinTools with a given text, an associated file and some arguments.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="itemLink"></param>
        /// <param name="itemLinkArguments"></param>
        public RepositoryItemWinTools(string text, FileSystemInfo itemLink, string itemLinkArguments)
        :
            base(text, itemLink, itemLinkArguments)
        {
            // The only thing this type adds is fixing the repository Guid to WinTools.
            RepositoryGuid = RepositoryInfo.GuidWinTools;
        }
        #endregion
    }
    #endregion
}
