/*
 * Stores the items of one user-defined repository in the current user's registry, one subkey per
 * item named by the item's GUID under Software\StartComp\Repositories\<Custom>\<repository GUID>,
 * holding Name, Link, Args and IsFavorite values. Reading rebuilds RepositoryItem objects and
 * prunes entries whose link file no longer exists; writing and deleting act on one item key, and
 * AddRepositoryToListView shows all items as checkable list entries.
 */
using System;
using System.Collections.Generic;
using StartComp.Data.Base;
using StartComp.Data.Interfaces;
using StartComp.Data.RepositoryItems;
using System.IO;
using Microsoft.Win32;
using System.Windows.Forms;
using StartComp.UserInterface;
using StartComp.Controls;

namespace StartComp.Data.Repositories
{
    public sealed class RepositoryCustom : RepositoryBase, IRepository
    {
        #region Variables
        private Guid repositoryGuid;
        #endregion

        #region Constructors
        public RepositoryCustom(Guid repositoryGuid)
            : base()
        {
            this.repositoryGuid = repositoryGuid;
        }
        #endregion

        #region Properties
        public Guid RepositoryGuid { get { return repositoryGuid; } }
        #endregion
        
        #region Public Methods
        public IRepositoryItem[] ReadRepositoryItems(Guid? repositoryGuid = null)
        {
            // read all items of the repository
            List<IRepositoryItem> itemList = new List<IRepositoryItem>();
            String[] idList;
            // CreateSubKey creates the repository key if it is missing, so a new repository reads
            // as an empty array instead of failing on a null key.
            using (RegistryKey regKey = Registry.CurrentUser.CreateSubKey(String.Concat("Software\\StartComp\\Repositories\\", RepositoryInfo.Custom, "\\", RepositoryGuid), RegistryKeyPermissionCheck.ReadSubTree))
            {
                idList = regKey.GetSubKeyNames();
            }

            foreach (String id in idList)
            {
                using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey(
                    String.Concat("Software\\StartComp\\Repositories\\", RepositoryInfo.Custom, "\\", RepositoryGuid, "\\", id), RegistryKeyPermissionCheck.ReadSubTree))
                {
                    String itemLink = regKey.GetValue("Link", String.Empty) as String;
                    // Entries with no link or a missing file are deleted during the read, so
                    // reading also cleans the store and the returned array can be shorter than the
                    // subkey count.
                    if (itemLink.Length == 0 || !File.Exists(itemLink))
                        Registry.CurrentUser.DeleteSubKeyTree(String.Concat("Software\\StartComp\\Repositories\\", RepositoryInfo.Custom, "\\", RepositoryGuid, "\\", id));
                    else
                    {
                        String text = regKey.GetValue("Name", String.Empty) as String;
                        FileInfo itemLinkFileInfo = new FileInfo(itemLink);
                        String itemLinkArgs = regKey.GetValue("Args", String.Empty) as String;
                        // WriteRepositoryItem stores this as an integer; 1 means favorite and any
                        // other value means not.
                        Boolean isFavorite = (Int32)regKey.GetValue("IsFavorite", 0) == 1;
                        // Subkey names must be GUIDs; new Guid throws FormatException for any
                        // other name.
                        itemList.Add(new RepositoryItem(text, new Guid(id), RepositoryGuid, itemLinkFileInfo, itemLinkArgs, isFavorite));
                    }
                }
            }
            
            return itemList.ToArray();
        }

        public void WriteRepositoryItem(IRepositoryItem repositoryItem)
        {
            // write one item
            String path = String.Concat("Software\\StartComp\\Repositories\\", RepositoryInfo.Custom, "\\", RepositoryGuid, "\\", repositoryItem.ItemGuid);
            // CreateSubKey opens an existing key, so writing an item with the same ItemGuid
            // overwrites its four values.
            using (RegistryKey regKey = Registry.CurrentUser.CreateSubKey(path))
            {
                regKey.SetValue("Name", repositoryItem.Text);
                regKey.SetValue("Link", repositoryItem.ItemLink.FullName);
                regKey.SetValue("Args", repositoryItem.ItemLinkArguments);
                regKey.SetValue("IsFavorite", repositoryItem.IsFavorite ? 1 : 0);
            }
        }

        public void DeleteRepositoryItem(IRepositoryItem repositoryItem)
        {
            // delete one item
            String path = String.Concat("Software\\StartComp\\Repositories\\", RepositoryInfo.Custom, "\\", RepositoryGuid, "\\", repositoryItem.ItemGuid);
            // DeleteSubKeyTree with one argument throws ArgumentException when the item key does
            // not exist.
            Registry.CurrentUser.DeleteSubKeyTree(path);
        }

        /// <summary>
        /// Counts the subkeys directly, so entries with missing files are included until the next
        /// ReadRepositoryItems call removes them.
        /// </summary>
        public int ReadRepositoryItemCount()
        {
            Int32 length = 0;
            String path = String.Concat("Software\\StartComp\\Repositories\\", RepositoryInfo.Custom, "\\", RepositoryGuid);
            using (RegistryKey regKey = Registry.CurrentUser.CreateSubKey(path, RegistryKeyPermissionCheck.ReadSubTree))
            {
                length = regKey.SubKeyCount;
            }
            return length;
        }

        /// <summary>
        /// Adds one 200-pixel column and one group titled with Name, then adds all items in a
        /// single AddRange call, checked when they are favorites. Groups[0] is the group just added
        /// only if the list view had no groups before this call.
        /// </summary>
        public void AddRepositoryToListView(ListViewEx listView)
        {
            listView.AddColumnHeader(Name, 200, HorizontalAlignment.Left);
            listView.Groups.Add("1", Name);

            // get all repositories
            List<ListViewItemEx> itemList = new List<ListViewItemEx>();
            foreach (IRepositoryItem repositoryItem in ReadRepositoryItems())
            {
                ListViewItemEx repositoryItemEx = new ListViewItemEx(repositoryItem);
                repositoryItemEx.Checked = repositoryItem.IsFavorite;
                repositoryItemEx.Group = listView.Groups[0];
                itemList.Add(repositoryItemEx);
            }
            listView.Items.AddRange(itemList.ToArray());
        }
        #endregion
    }
}
