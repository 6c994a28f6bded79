/*
 * Shows a favorites view that keeps no items of its own: reading returns null, the count is 0, and
 * writing or deleting does nothing. AddRepositoryToListView instead collects each item flagged
 * IsFavorite from the visible base and custom repositories of a new RepositoryManager. It shows
 * them in one column, grouped by the repository they came from.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using StartComp.Controls;
using StartComp.Data.Base;
using StartComp.Data.Interfaces;
using StartComp.UserInterface;

namespace StartComp.Data.Repositories
{
    public sealed class RepositoryFavorites : RepositoryBase, IRepository
    {
        Guid repositoryGuid = RepositoryInfo.GuidFavorites;

        public RepositoryFavorites()
        {
            Name = RepositoryInfo.RepositoryText(repositoryGuid);
        }

        public Guid RepositoryGuid { get { return repositoryGuid; } }

        /// <summary>
        /// The argument is not used, and inside this method it hides the field of the same name.
        /// </summary>
        public IRepositoryItem[] ReadRepositoryItems(Guid? repositoryGuid = null)
        {
            return null;
        }

        public void WriteRepositoryItem(IRepositoryItem repositoryItem)
        {
        }

        public void DeleteRepositoryItem(IRepositoryItem repositoryItem)
        {
        }

        public int ReadRepositoryItemCount()
        {
            return 0;
        }

        public void AddRepositoryToListView(ListViewEx listView)
        {
            listView.AddColumnHeader(Name, 200, HorizontalAlignment.Left);
            RepositoryManager repositoryManager = new RepositoryManager();

            List<ListViewItemEx> listViewItems = new List<ListViewItemEx>();

            // Base repositories are grouped under the text RepositoryInfo gives for their Guid,
            // and this favorites repository is skipped. A group is added for each visible
            // repository whose read returns an array, even when none of its items is a favorite.
            // For example, a repository with three items, one of them a favorite, yields one group
            // and one list item.
            foreach (IRepository repository in repositoryManager.BaseRepositories.Values)
            {
                if ((repository.IsVisible) && (repository.RepositoryGuid != RepositoryInfo.GuidFavorites))
                {
                    IRepositoryItem[] repositoryItems = repository.ReadRepositoryItems();
                    if (null != repositoryItems)
                    {
                        ListViewGroup listViewGroup = listView.Groups.Add(RepositoryInfo.RepositoryText(repository.RepositoryGuid), RepositoryInfo.RepositoryText(repository.RepositoryGuid));

                        // Add the IRepositoryItem objects marked as favorites to the list of list view items
                        foreach (IRepositoryItem repositoryItem in repositoryItems)
                        {
                            if (repositoryItem.IsFavorite)
                            {
                                ListViewItemEx listViewItem = new ListViewItemEx(repositoryItem);
                                listViewItem.Group = listViewGroup;
                                listViewItems.Add(listViewItem);

                            }
                        }
                    }
                }
            }

            // Custom repositories are not checked against the favorites Guid, and they are grouped
            // by their Name instead.
            foreach (IRepository repository in repositoryManager.CustomRepositories.Values)
            {
                if (repository.IsVisible)
                {
                    IRepositoryItem[] repositoryItems = repository.ReadRepositoryItems();
                    if (null != repositoryItems)
                    {
                        ListViewGroup listViewGroup = listView.Groups.Add(repository.Name, repository.Name);

                        // Add the IRepositoryItem objects marked as favorites to the list of list view items
                        foreach (IRepositoryItem repositoryItem in repositoryItems)
                        {
                            if (repositoryItem.IsFavorite)
                            {
                                ListViewItemEx listViewItem = new ListViewItemEx(repositoryItem);
                                listViewItem.Group = listViewGroup;
                                listViewItems.Add(listViewItem);

                            }
                        }
                    }
                }
            }
            // All collected items are added in one AddRange call after both loops, so the list
            // view receives them together.
            listView.Items.AddRange(listViewItems.ToArray());
        }
    }
}
