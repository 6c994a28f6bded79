using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using StartComp.Controls;
using StartComp.Data.Base;
using StartComp.Data.Interfaces;
using StartComp.Data.RepositoryItems;
using StartComp.Properties;
using StartComp.UserInterface;

namespace StartComp.Data.Repositories
{
    /// <summary>
    /// Represents a repository that manages special folders.
    /// </summary>
    public sealed class RepositorySpecialFolders : RepositoryBase, IRepository
    {

        private Guid repositoryGuid = RepositoryInfo.GuidSpecialFolders;

        #region Constructors & Destructors

        public RepositorySpecialFolders() {
            Name = RepositoryInfo.RepositoryText(repositoryGuid);
        }

        #endregion

        #region IRepository Accessors & Events

        public Guid RepositoryGuid {
            get { return repositoryGuid; }
        }

        #endregion

        #region IRepository Methods

        /// <summary>
        /// Builds a fixed list of up to sixteen folders on every call and reads nothing from the
        /// registry. The items fall into three runs by their first number: 0 for the current user's
        /// folders, 1 for the public (common) folders, 2 for program and system folders. The second
        /// number counts 0 to 15 in list order.
        /// </summary>
        public IRepositoryItem[] ReadRepositoryItems(Guid? repositoryGuid = null) {

            List<IRepositoryItem> itemList = new List<IRepositoryItem>();

            // Environment special folders with names.
            AddFolder(itemList, Resources.sfApplicationData, Environment.SpecialFolder.ApplicationData, 0, 0);
            AddFolder(itemList, Resources.sfDesktop, Environment.SpecialFolder.DesktopDirectory, 0, 1);
            AddFolder(itemList, Resources.sfDocuments, Environment.SpecialFolder.Personal, 0, 2);
            AddFolder(itemList, Resources.sfMusic, Environment.SpecialFolder.MyMusic, 0, 3);
            AddFolder(itemList, Resources.sfPictures, Environment.SpecialFolder.MyPictures, 0, 4);
            AddFolder(itemList, Resources.sfVideos, Environment.SpecialFolder.MyVideos, 0, 5);
            // The public folders reuse the user folder labels, so only the group heading tells the
            // two desktops, document folders and so on apart.
            AddFolder(itemList, Resources.sfDesktop, Environment.SpecialFolder.CommonDesktopDirectory, 1, 6);
            AddFolder(itemList, Resources.sfDocuments, Environment.SpecialFolder.CommonDocuments, 1, 7);
            AddFolder(itemList, Resources.sfMusic, Environment.SpecialFolder.CommonMusic, 1, 8);
            AddFolder(itemList, Resources.sfPictures, Environment.SpecialFolder.CommonPictures, 1, 9);
            AddFolder(itemList, Resources.sfVideos, Environment.SpecialFolder.CommonVideos, 1, 10);
            AddFolder(itemList, Resources.sfProgramFiles, Environment.SpecialFolder.ProgramFiles, 2, 11);
            AddFolder(itemList, Resources.sfProgramFilesX86, Environment.SpecialFolder.ProgramFilesX86, 2, 12);
            AddFolder(itemList, Resources.sfSystem, Environment.SpecialFolder.System, 2, 13);
            AddFolder(itemList, Resources.sfSystemX86, Environment.SpecialFolder.SystemX86, 2, 14);
            AddFolder(itemList, Resources.sfWindows, Environment.SpecialFolder.Windows, 2, 15);

            return itemList.ToArray();
        }

        /// <summary>
        /// Adds one special folder. Mono has no public and system folders and gives an empty path
        /// for them, which FileInfo refuses; those folders are left out.
        /// </summary>
        private static void AddFolder(List<IRepositoryItem> itemList, string text, Environment.SpecialFolder folder, int groupDescriptor, int originalNumber) {
            string path = Environment.GetFolderPath(folder);
            if (path.Length > 0) {
                itemList.Add(new RepositoryItemSpecialFolders(text, new FileInfo(path), groupDescriptor, originalNumber));
            }
        }

        public void WriteRepositoryItem(IRepositoryItem repositoryItem) {
            // Not writing this repository at all.
        }

        public void DeleteRepositoryItem(IRepositoryItem repositoryItem) {
            // Not writing this repository at all.
        }

        public int ReadRepositoryItemCount() {
            // Counts of items is pre-set.
            return 0;
        }

        public void AddRepositoryToListView(ListViewEx listView) {

            // Build the list view item collection.
            listView.AddColumnHeader(this.Name, 200, HorizontalAlignment.Left);

            // Build the groups for the GUI.
            listView.Groups.Add("1", Resources.grCurrentUser);
            // The order of these Add calls fixes the group indexes that the switch below relies
            // on.
            listView.Groups.Add("2", Resources.grPublic);
            listView.Groups.Add("3", Resources.grSystem);

            // Build the repository items.
            IRepositoryItem[] items = ReadRepositoryItems();
            // The array is sized to the item count so that every item is added in one AddRange
            // call.
            ListViewItemEx[] viewItems = new ListViewItemEx[items.Length];
            for (int i = 0; i < items.Length; i++) {

                // Build item member values.
                viewItems[i] = new ListViewItemEx(items[i]);

                // Set the item's group based on the item's group descriptor.
                RepositoryItemSpecialFolders item = (RepositoryItemSpecialFolders)items[i];
                // Groups were added as current user, public, system, so the descriptors 0, 1 and 2
                // map to group indexes 0, 1 and 2. Any other descriptor leaves the item without a
                // group. A new group must be added above in the same position as its descriptor.
                switch (item.GroupDescriptor) {
                    case 0:
                        viewItems[i].Group = listView.Groups[0];
                        break;
                    case 1:
                        viewItems[i].Group = listView.Groups[1];
                        break;
                    case 2:
                        viewItems[i].Group = listView.Groups[2];
                        break;
                    default:
                        break;
                }
            }

            // Add all items in the collection at once.
            listView.Items.AddRange(viewItems);
        }

        #endregion

    }
}
