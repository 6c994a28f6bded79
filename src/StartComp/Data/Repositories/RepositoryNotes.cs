/*
 * Stores short notes in the registry, one subkey per note named by the note's GUID. Each subkey
 * holds the note's name, its content, and its creation and modification times as tick counts.
 * ReadRepositoryItems turns the subkeys into items sorted newest first, WriteRepositoryItem
 * creates or overwrites a note's subkey, and DeleteRepositoryItem removes it.
 * AddRepositoryToListView shows the notes in one group, with the two times as extra columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using StartComp.Controls;
using StartComp.Data.Base;
using StartComp.Data.Interfaces;
using StartComp.Data.RepositoryItems;
using StartComp.Properties;
using StartComp.Tools;
using StartComp.UserInterface;

namespace StartComp.Data.Repositories
{
    public sealed class RepositoryNotes : RepositoryBase, IRepository
    {
        private readonly Guid repositoryGuid = RepositoryInfo.GuidNotes;

        public RepositoryNotes()
            : base()
        {
            this.Name = RepositoryInfo.RepositoryText(repositoryGuid);
        }

        public Guid RepositoryGuid
        {
            get { return repositoryGuid; }
        }

        public IRepositoryItem[] ReadRepositoryItems(Guid? repositoryGuid = null)
        {
            List<IRepositoryItem> items = new List<IRepositoryItem>();
            string subkeyName = StrHlp.FormatCC(@"{0}{1}", RegistryBase, this.repositoryGuid);
            string[] registrySubkeyNames;

            // CreateSubKey creates the notes key when it is missing, so a first read returns an
            // empty array.
            using (RegistryKey repositoryItemKeys = Registry.CurrentUser.CreateSubKey(subkeyName))
            {
                registrySubkeyNames = repositoryItemKeys.GetSubKeyNames();
            }

            foreach (string registrySubkeyName in registrySubkeyNames)
            {
                string fullRegSubkeyName = subkeyName + @"\" + registrySubkeyName;

                using (RegistryKey noteKey = Registry.CurrentUser.OpenSubKey(fullRegSubkeyName))
                {
                    // The name is read from the value named by RepositoryItemName, the same name
                    // that WriteRepositoryItem writes.
                    string noteName = (string)noteKey.GetValue(RepositoryItemName, String.Empty);
                    string noteContent = (string)noteKey.GetValue(@"Content", String.Empty);
                    // Times are stored as QWORD tick counts. The cast to long needs that kind of
                    // value, and a missing value gives 0 ticks, which is DateTime.MinValue.
                    DateTime creationTime = new DateTime((long)noteKey.GetValue(@"CreationTime", 0L));
                    DateTime modifiedTime = new DateTime((long)noteKey.GetValue(@"ModifiedTime", 0L));

                    items.Add(new RepositoryItemNotes(noteName, new Guid(registrySubkeyName), creationTime, modifiedTime, noteContent));
                }
            }

            // Newest creation time comes first; notes with equal times keep the order in which
            // their subkeys were listed.
            return items.OrderByDescending(itm => itm.CreationTime).ToArray();
        }

        public void WriteRepositoryItem(IRepositoryItem repositoryItem)
        {
            // Items of any other type are ignored without error.
            if (repositoryItem is RepositoryItemNotes)
            {
                RepositoryItemNotes note = (RepositoryItemNotes)repositoryItem;
                string regPath = RegistryBase + RepositoryInfo.GuidNotes + @"\" + note.ItemGuid;
                RegistryKey noteKey = Registry.CurrentUser.CreateSubKey(regPath);

                using (noteKey)
                {
                    noteKey.SetValue(RepositoryItemName, note.Text);
                    noteKey.SetValue(@"Content", note.Content);
                    // Written as QWord so that ReadRepositoryItems can cast the value back to
                    // long.
                    noteKey.SetValue(@"CreationTime", note.CreationTime.Ticks, RegistryValueKind.QWord);
                    noteKey.SetValue(@"ModifiedTime", note.ModifiedTime.Ticks, RegistryValueKind.QWord);
                }
            }
        }

        public void DeleteRepositoryItem(IRepositoryItem repositoryItem)
        {
            string regPath = RegistryBase + RepositoryInfo.GuidNotes + @"\" + repositoryItem.ItemGuid;
            // DeleteSubKeyTree throws ArgumentException when no key exists for the note's GUID.
            Registry.CurrentUser.DeleteSubKeyTree(regPath);
        }

        public int ReadRepositoryItemCount()
        {
            return 0;
        }

        public void AddRepositoryToListView(ListViewEx listView)
        {
            listView.AddColumnHeader(this.Name, 200, System.Windows.Forms.HorizontalAlignment.Left);
            listView.AddColumnHeader(Resources.creationTime, 85, System.Windows.Forms.HorizontalAlignment.Right);
            listView.AddColumnHeader(Resources.modifiedTime, 85, System.Windows.Forms.HorizontalAlignment.Right);

            // One group holds all notes, titled with the repository name; Groups[0] below refers
            // to it only if the list view had no groups before this call.
            listView.Groups.Add("1", this.Name);

            IRepositoryItem[] props = this.ReadRepositoryItems();
            ListViewItemEx[] items = new ListViewItemEx[props.Length];

            for (int i = 0; i < props.Length; i++)
            {
                ListViewItemEx item = new ListViewItemEx(props[i]);
                // Each time is shown as short date plus short time in the current culture's
                // format.
                item.SubItems.Add(props[i].CreationTime.ToShortDateString() + " " + props[i].CreationTime.ToShortTimeString());
                item.SubItems.Add(props[i].ModifiedTime.ToShortDateString() + " " + props[i].ModifiedTime.ToShortTimeString());

                item.Group = listView.Groups[0];

                items[i] = item;
            }

            listView.Items.AddRange(items);
        }
    }
}
