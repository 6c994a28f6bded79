/*
 * Keeps a user-editable list of launch links in the current user's registry, with one subkey per
 * item under a key named by the repository GUID. ReadRepositoryItems turns those subkeys into
 * RepositoryItem objects and deletes any whose link file is gone. WriteRepositoryItem creates or
 * overwrites an item's subkey, and DeleteRepositoryItem removes it. Each item's GUID is its subkey
 * name: written that way and parsed back on read, so the two must stay in step.
 * AddRepositoryToListView reads the items again and shows them in one group, ticked when they are
 * favourites.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using StartComp.Controls;
using StartComp.Data.Interfaces;
using StartComp.Data.Base;
using StartComp.Data.RepositoryItems;
using StartComp.UserInterface;

namespace StartComp.Data.Repositories
{
    /// <summary>
    /// Represents a basic repository used to manage icon/link items.
    /// </summary>
    public sealed class RepositoryStandard : RepositoryBase, IRepository
    {

        /// <summary>
        /// Set once by the constructor; it names both the display text and the registry key under
        /// Software\StartComp\Repositories that holds this repository's items.
        /// </summary>
        private Guid repositoryGuid;

        #region Constructors & Destructors

        public RepositoryStandard(Guid repositoryGuid) {
            this.repositoryGuid = repositoryGuid;

            Name = RepositoryInfo.RepositoryText(repositoryGuid);
        }

        #endregion

        #region IRepository Accessors & Events

        public Guid RepositoryGuid {
            get { return repositoryGuid; }
        }

        #endregion

        #region IRepository Methods

        public IRepositoryItem[] ReadRepositoryItems(Guid? repositoryGuid = null) {

            List<IRepositoryItem> itemList = new List<IRepositoryItem>();

            // Gets the properties for the current repository in the GUID.
            String keyPath = string.Format(@"Software\StartComp\Repositories\{0}", this.RepositoryGuid);
            String[] itemKeyNames;
            // CreateSubKey opens the key or creates it when missing, so a repository that was
            // never written reads as zero items instead of failing. The names are copied to an
            // array and the key is closed before the loop, so deleting stale subkeys below does
            // not disturb the enumeration.
            using (RegistryKey repoSubkey = Registry.CurrentUser.CreateSubKey(keyPath, RegistryKeyPermissionCheck.ReadSubTree)) {
                itemKeyNames = repoSubkey.GetSubKeyNames();
            }

            // Reads and creates all valid repository items.
            foreach (String itemKeyName in itemKeyNames) {
                keyPath = String.Format(@"{0}\{1}\{2}", @"Software\StartComp\Repositories\", this.RepositoryGuid, itemKeyName);
                RegistryKey repoItemKey = Registry.CurrentUser.OpenSubKey(keyPath, RegistryKeyPermissionCheck.ReadSubTree);
                try {

                    // Name, Args and IsFavorite are read only when Link is non-empty and names an
                    // existing file; missing values fall back to the empty string or 0.
                    string link = (string)repoItemKey.GetValue("Link", String.Empty);
                    if (link.Length > 0 && File.Exists(link)) {
                        string name = (string)repoItemKey.GetValue("Name", String.Empty);
                        FileInfo fileInfo = new FileInfo(link);
                        string args = (string)repoItemKey.GetValue("Args", String.Empty);
                        // Read as an int to match the DWORD that WriteRepositoryItem stores; only
                        // 1 counts as a favourite, so any other number reads as false.
                        bool isFavorite = ((int)repoItemKey.GetValue("IsFavorite", 0)) == 1 ? true : false;

                        // The subkey name is parsed back into the item GUID, so it must be in a
                        // form the Guid constructor accepts, as WriteRepositoryItem produces;
                        // otherwise the constructor throws and the whole read stops.
                        itemList.Add(new RepositoryItem(name, new Guid(itemKeyName), this.RepositoryGuid, fileInfo, args, isFavorite));
                    }
                    else {
                        // Silently remove items whose link no longer exists.
                        Registry.CurrentUser.DeleteSubKeyTree(keyPath);
                    }
                }
                finally {
                    if (repoItemKey != null) { repoItemKey.Dispose(); }
                }

            }

            return itemList.ToArray();
        }

        public void WriteRepositoryItem(IRepositoryItem repositoryItem) {

            // Gets the registry key to be updated.
            String keyPath = string.Format(@"Software\StartComp\Repositories\{0}\{1}", this.RepositoryGuid, repositoryItem.ItemGuid);
            // CreateSubKey opens an existing key or makes a new one, so this single path serves
            // both adding and updating an item, and existing values are overwritten.
            RegistryKey repoItemKey = Registry.CurrentUser.CreateSubKey(keyPath);

            // Write properies values to the created repo item key.
            try {
                repoItemKey.SetValue("Name", repositoryItem.Text);
                // Only the full path is stored; ReadRepositoryItems later drops the item if this
                // file no longer exists.
                repoItemKey.SetValue("Link", repositoryItem.ItemLink.FullName);
                repoItemKey.SetValue("Args", repositoryItem.ItemLinkArguments);
                repoItemKey.SetValue("IsFavorite", repositoryItem.IsFavorite ? 1 : 0);
            } finally {
                if (repoItemKey != null) { repoItemKey.Dispose(); }
            }
        }

        public void DeleteRepositoryItem(IRepositoryItem repositoryItem) {

            // Gets the registry key to be deleted.
            String keyPath = string.Format(@"Software\StartComp\Repositories\{0}\{1}", this.RepositoryGuid, repositoryItem.ItemGuid);
            Registry.CurrentUser.DeleteSubKeyTree(keyPath);
        }

        public int ReadRepositoryItemCount() {

            // Gets the repository key for the text repo with the GUID.
            int childCount = 0;
            string keyPath = string.Format(@"Software\StartComp\Repositories\{0}", this.RepositoryGuid);
            using (RegistryKey repoSubkey = Registry.CurrentUser.CreateSubKey(keyPath, RegistryKeyPermissionCheck.ReadSubTree)) {
                // SubKeyCount counts every item subkey, including ones whose link file is gone,
                // because those are pruned only by ReadRepositoryItems; the count can therefore
                // exceed the length of the array a later read returns.
                childCount = repoSubkey.SubKeyCount;
            }
            return childCount;

        }

        public void AddRepositoryToListView(ListViewEx listView) {

            // Build the list view item collection.
            listView.AddColumnHeader(this.Name, 200, HorizontalAlignment.Left);

            // Build the group for the GUI.
            listView.Groups.Add("1", this.Name);

            // Build the repository items.
            IRepositoryItem[] items = ReadRepositoryItems();
            // Sized to the item count and filled slot by slot in the loop, so AddRange receives no
            // null entries.
            ListViewItemEx[] viewItems = new ListViewItemEx[items.Length];
            for (int i = 0; i < items.Length; i++) {

                // Build item properties bag.
                ListViewItemEx item = new ListViewItemEx(items[i]);
                // The check box shows the stored IsFavorite flag.
                item.Checked = items[i].IsFavorite;
                // All items go to Groups[0], which is the group added above only when the view had
                // no groups before this call.
                item.Group = listView.Groups[0];
                viewItems[i] = item;
            }

            // Add all items in the collection at once.
            listView.Items.AddRange(viewItems);
        }

        #endregion

    }
}
