using System;
using System.Windows.Forms;
using StartComp.Controls;

namespace StartComp.Data.Interfaces
{
    /// <summary>
    /// Interface to implement a repository.
    /// </summary>
    public interface IRepository
    {
        /// <summary>
        /// Gets the GUID of the repository.
        /// </summary>
        Guid RepositoryGuid { get; }

        /// <summary>
        /// Gets or sets the name of the repository.
        /// </summary>
        String Name { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the repository is visible.
        /// </summary>
        Boolean IsVisible { get; set; }

        /// <summary>
        /// Gets or sets the original image link for this repository.
        /// </summary>
        String ImageLink { get; set; }

        /// <summary>
        /// Gets or sets the column index on which was last sorted.
        /// </summary>
        Int32 SortColumn { get; set; }

        /// <summary>
        /// Gets or sets the sort order in which was last sorted on a column.
        /// </summary>
        SortOrder SortOrder { get; set; }

        /// <summary>
        /// Gets or sets the last used view of the repository items.
        /// </summary>
        View View { get; set; }

        /// <summary>
        /// Reads repository items of a specified repository.
        /// </summary>
        /// <param name="repositoryGuid">The GUID of the repository to read. If null the items will be read from this instance repository.</param>
        /// <returns>A IRepositoryItem[] instance.</returns>
        IRepositoryItem[] ReadRepositoryItems(Guid? repositoryGuid = null);

        /// <summary>
        /// Writes a repository item to the persistent storage of the repository.
        /// </summary>
        /// <param name="repositoryItem">The instance of the repository item to write.</param>
        void WriteRepositoryItem(IRepositoryItem repositoryItem);

        /// <summary>
        /// Deletes a repository item from the persistent storage of the repository.
        /// </summary>
        /// <param name="repositoryItem">The repository item to delete.</param>
        void DeleteRepositoryItem(IRepositoryItem repositoryItem);

        /// <summary>
        /// Reads the number of repository items in the persistent storage of the repository.
        /// </summary>
        /// <returns>The number of items.</returns>
        Int32 ReadRepositoryItemCount();

        /// <summary>
        /// Adds this instance to the specified ListViewEx instance as a group.
        /// </summary>
        /// <param name="listView">A ListViewEx instance.</param>
        void AddRepositoryToListView(ListViewEx listView);
    }
}
