#region Usings
using System;

using StartComp.Data.Base;
#endregion

namespace StartComp.Data.RepositoryItems
{
    #region RepositoryItemNotes Class
    /// <summary>
    /// A notes item in the Notes repository.
    /// </summary>
    public sealed class RepositoryItemNotes : RepositoryItem
    {
        #region Fields
        private String content = String.Empty;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a new instance of the RepositoryItemNotes with a given text, a GUID of the note, creation and modified times and the content of the item.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="itemGuid"></param>
        /// <param name="creationTime"></param>
        /// <param name="modifiedTime"></param>
        /// <param name="content"></param>
        public RepositoryItemNotes(string text, Guid itemGuid, DateTime creationTime, DateTime modifiedTime, String content)
        :
            base(text, itemGuid, creationTime, modifiedTime)
        {
            // Assigned after the base constructor, which keeps the given item Guid and times but
            // leaves a random repository Guid.
            RepositoryGuid = RepositoryInfo.GuidNotes;
            this.content = content;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets and sets the content.
        /// </summary>
        public String Content
        {
            get { return content; }
            set { content = value; }
        }
        #endregion
    }
    #endregion
}
