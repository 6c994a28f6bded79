/*
 * Lists the machine's logical drives as repository items and fills a list view with them.
 * ReadRepositoryItems builds one RepositoryItemDevices for each drive name that
 * Environment.GetLogicalDrives returns. Each item holds a display name, the root directory, the
 * drive type, and formatted free and total space. AddRepositoryToListView calls it, adds three
 * columns and six groups, and places each item in a group by drive type. Nothing is stored, so the
 * write and delete methods return at once and the item count is reported as 0.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using StartComp.Controls;
using StartComp.Data.Base;
using StartComp.Data.Interfaces;
using StartComp.Data.RepositoryItems;
using StartComp.Properties;
using StartComp.Tools;
using StartComp.UserInterface;

namespace StartComp.Data.Repositories
{
    public sealed class RepositoryDevices : RepositoryBase, IRepository
    {
        private readonly Guid repositoryGuid = RepositoryInfo.GuidDevices;

        public RepositoryDevices()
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
            string[] driveNames = Environment.GetLogicalDrives();
            // One slot per drive name, filled in the same order as GetLogicalDrives returns the
            // names.
            IRepositoryItem[] driveProps = new RepositoryItemDevices[driveNames.Count()];

            for (int i = 0; i < driveNames.Count(); i++)
            {
                DriveInfo driveInfo = new DriveInfo(driveNames[i]);

                string driveName;
                string freeSpace;
                string totalSize;

                // Volume label and sizes are only read from a ready drive. Example: a ready C:\
                // labelled "System" gives "System (C:\)", and with no label it gives "Local Drive
                // (C:\)".
                if (driveInfo != null && driveInfo.IsReady)
                {
                    driveName = StrHlp.FormatCC("{0} ({1})",
                        String.IsNullOrEmpty(driveInfo.VolumeLabel) ? @"Local Drive" : driveInfo.VolumeLabel,
                        driveInfo.RootDirectory);

                    freeSpace = SizeString.GetSizeString(driveInfo.TotalFreeSpace);
                    totalSize = SizeString.GetSizeString(driveInfo.TotalSize);
                }
                else
                {
                    // A drive that isn't ready still gets an entry, e.g. "Local Drive (D:\)" for
                    // D:\, with both sizes shown as "0 Bytes".
                    driveName = StrHlp.FormatCC("{0} ({1})", @"Local Drive", driveInfo.RootDirectory);
                    freeSpace = "0 Bytes";
                    totalSize = "0 Bytes";
                }

                // The root directory's path is wrapped in a FileInfo for the item; constructing it
                // does not open anything on the drive.
                FileInfo fileInfo = new FileInfo(driveInfo.RootDirectory.FullName);

                driveProps[i] = new RepositoryItemDevices(driveName, fileInfo, driveInfo.DriveType, freeSpace, totalSize);
            }

            return driveProps;
        }

        public void WriteRepositoryItem(IRepositoryItem repositoryItem)
        {
            return;
        }

        public void DeleteRepositoryItem(IRepositoryItem repositoryItem)
        {
            return;
        }

        public int ReadRepositoryItemCount()
        {
            return 0;
        }

        public void AddRepositoryToListView(ListViewEx listView)
        {
            // Columns are drive name, then free and total space, with the sizes right-aligned so
            // they line up.
            listView.AddColumnHeader(this.Name, 200, HorizontalAlignment.Left);
            listView.AddColumnHeader(Resources.freeSpace, 70, HorizontalAlignment.Right);
            listView.AddColumnHeader(Resources.totalSize, 70, HorizontalAlignment.Right);

            // Groups are added in this order so that Groups[0] through Groups[5] in the switch
            // below match them; that holds only if the list view had no groups before this call.
            listView.Groups.Add("1", @"Fixed Drives");
            listView.Groups.Add("2", @"Optical Drives");
            listView.Groups.Add("3", @"Removable Storage");
            listView.Groups.Add("4", @"Ram Storage");
            listView.Groups.Add("5", @"Network Storage");
            listView.Groups.Add("6", @"Unknown Storage");

            IRepositoryItem[] driveProps = this.ReadRepositoryItems();
            ListViewItemEx[] items = new ListViewItemEx[driveProps.Length];

            for (int i = 0; i < driveProps.Length; i++)
            {
                ListViewItemEx item = new ListViewItemEx(driveProps[i]);
                item.SubItems.Add(((RepositoryItemDevices)driveProps[i]).FreeSpace);
                item.SubItems.Add(((RepositoryItemDevices)driveProps[i]).TotalSize);

                // Each item goes to the group for its DriveType, e.g. CDRom goes to Groups[1],
                // "Optical Drives". A type not listed, such as NoRootDirectory, falls to default
                // and stays without a group.
                switch (((RepositoryItemDevices)driveProps[i]).DriveType)
                {
                    case DriveType.Fixed:
                        item.Group = listView.Groups[0];
                        break;
                    case DriveType.CDRom:
                        item.Group = listView.Groups[1];
                        break;
                    case DriveType.Removable:
                        item.Group = listView.Groups[2];
                        break;
                    case DriveType.Ram:
                        item.Group = listView.Groups[3];
                        break;
                    case DriveType.Network:
                        item.Group = listView.Groups[4];
                        break;
                    case DriveType.Unknown:
                        item.Group = listView.Groups[5];
                        break;
                    default:
                        break;
                }

                items[i] = item;
            }

            listView.Items.AddRange(items);
        }
    }
}
