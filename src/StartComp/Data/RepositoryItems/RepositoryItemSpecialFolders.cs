#region Usings
using System.IO;

using StartComp.Data.Base;
#endregion

namespace StartComp.Data.RepositoryItems
{
    #region RepositoryItemSpecialFolders Class
    /// <summary>
    /// A special folder item in the SpecialFolders repository.
    /// </summary>
    public sealed class RepositoryItemSpecialFolders : RepositoryItem
    {
        #region Fields
        /// <summary>
        /// -1 is the default until the constructor assigns the caller's descriptor.
        /// </summary>
        private int groupDescriptor = -1;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a new instance of the RepositoryItemSpecialFolders with a given text, an associated file, a group descriptor and an original number.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="itemLink"></param>
        /// <param name="groupDescriptor"></param>
        /// <param name="originalNumber"></param>
        public RepositoryItemSpecialFolders(string text, FileSystemInfo itemLink, int groupDescriptor, int originalNumber)
        :
            base(text, itemLink)
        {
            // Binds the item to the SpecialFolders repository; the base constructor used here does
            // not take an original number, so it is set afterwards.
            RepositoryGuid = RepositoryInfo.GuidSpecialFolders;
            OriginalNumber = originalNumber;
            this.groupDescriptor = groupDescriptor;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets and sets the group descriptor.
        /// </summary>
        public int GroupDescriptor
        {
            get { return groupDescriptor; }
            set { groupDescriptor = value; }
        }
        #endregion
    }
    #endregion
}
