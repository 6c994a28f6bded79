/*
 * Offers a fixed, read-only list of Windows Control Panel tools. Each tool is launched by running
 * control.exe from the system directory with a /name argument naming its panel.
 * ReadRepositoryItems builds the same 60 items on every call and reads nothing from the registry.
 * WriteRepositoryItem and DeleteRepositoryItem do nothing, so no change to these items persists.
 * AddRepositoryToListView reads the items again and places them all in one group named after the
 * repository.
 */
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
    /// Represents a repository that manages native windows tools.
    /// </summary>
    public sealed class RepositoryWinTools : RepositoryBase, IRepository
    {

        /// <summary>
        /// Fixed to the Windows tools GUID rather than passed in as in RepositoryStandard; in this
        /// class it is used only to look up the display name and to answer RepositoryGuid.
        /// </summary>
        private Guid repositoryGuid = RepositoryInfo.GuidWinTools;

        #region Constructors & Destructors

        /// <summary>
        /// The field initializer runs before this constructor body, so the GUID is already set when
        /// the name is looked up.
        /// </summary>
        public RepositoryWinTools() {
            Name = RepositoryInfo.RepositoryText(repositoryGuid);
        }

        #endregion

        #region IRepository Accessors & Events

        /// <summary>
        /// Returns the fixed GUID, which ties this repository to its entry in RepositoryInfo.
        /// </summary>
        public Guid RepositoryGuid {
            get { return repositoryGuid; }
        }

        #endregion

        #region IRepository Methods

        public IRepositoryItem[] ReadRepositoryItems(Guid? repositoryGuid = null) {
            
            // A new list is built on each call, so callers get fresh item objects every time and
            // see nothing changed on earlier ones.
            List<IRepositoryItem> itemList = new List<IRepositoryItem>();

            // The backslash is added between the directory and the file name, so a system
            // directory of C:\Windows\System32 gives C:\Windows\System32\control.exe.
            string controlPath = Environment.SystemDirectory + @"\control.exe";
            // Creating a FileInfo does not check that the file exists, so the items are built even
            // when control.exe is absent.
            FileInfo fileInfo = new FileInfo(controlPath);
            if (fileInfo != null) {
                // All items share this one FileInfo instance. They are shown in the order they are
                // added here, because AddRange keeps list order.
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsActionCenter, fileInfo, "/name Microsoft.ActionCenter"));
                // Each argument is the /name switch of control.exe followed by a canonical Control
                // Panel name. The display text comes from the resources and can be localized, but
                // the canonical name must stay exactly as written.
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsAdministrativeTools, fileInfo, "/name Microsoft.AdministrativeTools"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsAutoPlay, fileInfo, "/name Microsoft.AutoPlay"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsBackupAndRestore, fileInfo, "/name Microsoft.BackupAndRestore"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsBiometricDevices, fileInfo, "/name Microsoft.BiometricDevices"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsBitLockerDriveEncryption, fileInfo, "/name Microsoft.BitLockerDriveEncryption"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsColorManagement, fileInfo, "/name Microsoft.ColorManagement"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsCredentialManager, fileInfo, "/name Microsoft.CredentialManager"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsDateAndTime, fileInfo, "/name Microsoft.DateAndTime"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsDefaultLocation, fileInfo, "/name Microsoft.DefaultLocation"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsDefaultPrograms, fileInfo, "/name Microsoft.DefaultPrograms"));
                // Nothing here checks whether the running system offers a given panel; the list is
                // the same on every machine.
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsDesktopGadgets, fileInfo, "/name Microsoft.DesktopGadgets"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsDeviceManager, fileInfo, "/name Microsoft.DeviceManager"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsDevicesAndPrinters, fileInfo, "/name Microsoft.DevicesAndPrinters"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsDisplay, fileInfo, "/name Microsoft.Display"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsEaseOfAccessCenter, fileInfo, "/name Microsoft.EaseOfAccessCenter"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsFolderOptions, fileInfo, "/name Microsoft.FolderOptions"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsFonts, fileInfo, "/name Microsoft.Fonts"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsGameControllers, fileInfo, "/name Microsoft.GameControllers"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsGetPrograms, fileInfo, "/name Microsoft.GetPrograms"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsGettingStarted, fileInfo, "/name Microsoft.GettingStarted"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsHomeGroup, fileInfo, "/name Microsoft.HomeGroup"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsIndexingOptions, fileInfo, "/name Microsoft.IndexingOptions"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsInfrared, fileInfo, "/name Microsoft.Infrared"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsInternetOptions, fileInfo, "/name Microsoft.InternetOptions"));
                // The canonical name keeps its mixed case, with a lowercase i.
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsiSCSIInitiator, fileInfo, "/name Microsoft.iSCSIInitiator"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsKeyboard, fileInfo, "/name Microsoft.Keyboard"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsLocationAndOtherSensors, fileInfo, "/name Microsoft.LocationAndOtherSensors"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsMouse, fileInfo, "/name Microsoft.Mouse"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsNetworkAndSharingCenter, fileInfo, "/name Microsoft.NetworkAndSharingCenter"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsNotificationAreaIcons, fileInfo, "/name Microsoft.NotificationAreaIcons"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsOfflineFiles, fileInfo, "/name Microsoft.OfflineFiles"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsParentalControls, fileInfo, "/name Microsoft.ParentalControls"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsPenAndTouch, fileInfo, "/name Microsoft.PenAndTouch"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsPeopleNearMe, fileInfo, "/name Microsoft.PeopleNearMe"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsPerformanceInformationAndTools, fileInfo, "/name Microsoft.PerformanceInformationAndTools"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsPersonalization, fileInfo, "/name Microsoft.Personalization"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsPhoneAndModem, fileInfo, "/name Microsoft.PhoneAndModem"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsPowerOptions, fileInfo, "/name Microsoft.PowerOptions"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsProgramsAndFeatures, fileInfo, "/name Microsoft.ProgramsAndFeatures"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsRecovery, fileInfo, "/name Microsoft.Recovery"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsRegionAndLanguage, fileInfo, "/name Microsoft.RegionAndLanguage"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsRemoteAppAndDesktopConnections, fileInfo, "/name Microsoft.RemoteAppAndDesktopConnections"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsScannersAndCameras, fileInfo, "/name Microsoft.ScannersAndCameras"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsSound, fileInfo, "/name Microsoft.Sound"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsSpeechRecognition, fileInfo, "/name Microsoft.SpeechRecognition"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsSyncCenter, fileInfo, "/name Microsoft.SyncCenter"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsSystem, fileInfo, "/name Microsoft.System"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsTabletPCSettings, fileInfo, "/name Microsoft.TabletPCSettings"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsTaskbarAndStartMenu, fileInfo, "/name Microsoft.TaskbarAndStartMenu"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsTextToSpeech, fileInfo, "/name Microsoft.TextToSpeech"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsTroubleshooting, fileInfo, "/name Microsoft.Troubleshooting"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsUserAccounts, fileInfo, "/name Microsoft.UserAccounts"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsWindowsAnytimeUpgrade, fileInfo, "/name Microsoft.WindowsAnytimeUpgrade"));
                // The canonical name is Microsoft.CardSpace, without the Windows prefix used in
                // the resource name, so one cannot be derived from the other.
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsWindowsCardSpace, fileInfo, "/name Microsoft.CardSpace"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsWindowsDefender, fileInfo, "/name Microsoft.WindowsDefender"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsWindowsFirewall, fileInfo, "/name Microsoft.WindowsFirewall"));
                // As with CardSpace above, the canonical name is Microsoft.MobilityCenter and
                // drops the Windows prefix of the resource name.
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsWindowsMobilityCenter, fileInfo, "/name Microsoft.MobilityCenter"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsWindowsSideShow, fileInfo, "/name Microsoft.WindowsSideShow"));
                itemList.Add(new RepositoryItemWinTools(Resources.winToolsWindowsUpdate, fileInfo, "/name Microsoft.WindowsUpdate"));
            }

            // Returns the 60 items in the order they were added.
            return itemList.ToArray();
        }

        /// <summary>
        /// Edits are dropped; the next ReadRepositoryItems call rebuilds the list from code.
        /// </summary>
        public void WriteRepositoryItem(IRepositoryItem repositoryItem) {
            // Not writing this repository at all.
        }

        /// <summary>
        /// Removals are dropped too, so a deleted tool comes back on the next read.
        /// </summary>
        public void DeleteRepositoryItem(IRepositoryItem repositoryItem) {
            // Not writing this repository at all.
        }

        /// <summary>
        /// The result is not taken from ReadRepositoryItems; it is 0 whatever that method builds.
        /// </summary>
        public int ReadRepositoryItemCount() {
            // Counts of items is pre-set.
            return 0;
        }

        /// <summary>
        /// Reads the items again instead of reusing an earlier array, then adds one column of width
        /// 200 headed by the repository name.
        /// </summary>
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
                viewItems[i] = new ListViewItemEx(items[i]);
                // Every item joins Groups[0], which is the group added above when the view held no
                // groups before this call. Unlike RepositoryStandard, Checked is left unset.
                viewItems[i].Group = listView.Groups[0];
            }

            // Add all items in the collection at once.
            listView.Items.AddRange(viewItems);
        }
        #endregion

    }
}
