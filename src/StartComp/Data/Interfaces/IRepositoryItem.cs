using System;
using System.IO;

namespace StartComp.Data.Interfaces
{
    /// <summary>
    /// Interface to implement a repository item.
    /// </summary>
    public interface IRepositoryItem
    {
        /// <summary>
        /// Gets a value specifying to which repository this item belongs.
        /// </summary>
        Guid RepositoryGuid { get; }

        /// <summary>
        /// Gets a GUID representing this item.
        /// </summary>
        Guid ItemGuid { get; }

        /// <summary>
        /// Gets or sets the displaying text of this item.
        /// </summary>
        String Text { get; set; }

        /// <summary>
        /// Gets or sets the absolute path of a link to a file system object.
        /// </summary>
        FileSystemInfo ItemLink { get; set; }

        /// <summary>
        /// Gets or sets the arguments of ItemLink.
        /// </summary>
        String ItemLinkArguments { get; set; }

        /// <summary>
        /// Gets or sets the link of an Internet object.
        /// </summary>
        Uri ItemUri { get; set; }

        /// <summary>
        /// Gets or sets the creation time of the item.
        /// </summary>
        DateTime CreationTime { get; set; }

        /// <summary>
        /// Gets or sets the modified time of the item.
        /// </summary>
        DateTime ModifiedTime { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this item is favorite or not.
        /// </summary>
        Boolean IsFavorite { get; set; }

        /// <summary>
        /// Gets or sets the original number of the item.
        /// </summary>
        Int32 OriginalNumber { get; set; }

        Boolean ContainsText(String upperCaseText);
    }
}
