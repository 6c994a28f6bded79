/*
 * Hosts the tray-driven main window. It shows one repository of launchable items, devices, feeds
 * or notes at a time in a searchable list, with a command pane on the left for picking the
 * repository. Assigning ActiveViewMode (after UserRepoGuid for custom repositories) starts a
 * background worker whose DoWork sends each UI step back to the UI thread through Invoke: command
 * pane, search box, list contents, image list, context menu and view settings, chosen by the flags
 * of a UIThreadTag. The first search keystroke caches the listed items, the list step then filters
 * that cache, and clearing the text restores it. Context-menu, drag-and-drop and embedded-panel
 * handlers write changes to RepositoryManager.Instance and then request a list reload, while load
 * runs Initialize, closing runs Uninitialize, and Reinitialize chains both after a settings
 * change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security;
using System.Timers;
using System.Windows.Forms;
using Microsoft.WindowsAPICodePack.Dialogs;
using StartComp.Controls;
using StartComp.Data;
using StartComp.Data.Base;
using StartComp.Data.Interfaces;
using StartComp.Data.Repositories;
using StartComp.Data.RepositoryItems;
using StartComp.Exceptions;
using StartComp.Properties;
using StartComp.Tools;
using StartComp.UserControls;
using StartComp.UserControls.Base;
using StartComp.UserInterface;
using Timer = System.Timers.Timer;

namespace StartComp.Forms
{
    /// <summary>
    /// This is the central main form of the instance.<br />
    /// It can be hidden or activated at any time via clicking the tray icon or by pressing the hotkey.<br />
    /// If closed, the main process will also end.<br />
    /// The main form has a special frame window style, so that Windows 7 Aero glass and DWM are supported.
    /// </summary>
    /// <seealso cref="StartComp.Controls.FormEx" />
    public sealed class MainForm : FormEx
    {
        #region member

        /// <summary>
        /// Each sorter serves one kind of list. PrepareListView attaches one of these four as the
        /// ListView's ListViewItemSorter for the view mode and resets all four on every full
        /// rebuild. The saved column and order of the repository are then applied again by
        /// PrepareListViewContextMenu, so sort state never carries over from one repository to the
        /// next.
        /// </summary>
        private readonly ColumnSorterStd columnSorterStd = new ColumnSorterStd();
        private readonly ColumnSorterDevices columnSorterDevices = new ColumnSorterDevices();
        private readonly ColumnSorterNotes columnSorterNotes = new ColumnSorterNotes();
        /// <summary>
        /// The numeral sorter is used for SpecialFolders and Feeds. Favorites, WinTools, custom
        /// repositories and the remaining built-in categories use the standard sorter, and Devices
        /// and Notes use their own.
        /// </summary>
        private readonly ColumnSorterNumeral columnSorterNumeral = new ColumnSorterNumeral();

        /// <summary>
        /// Backing field of ActiveViewMode. Assign it only through the property so that the UI
        /// rebuild and its rollback run. After Uninitialize it holds Repository.Unknown.
        /// </summary>
        private Repository activeViewMode;
        /// <summary>
        /// Guid.Empty while a built-in repository is shown, and the key into
        /// RepositoryManager.Instance.CustomRepositories while ActiveViewMode is Custom. Callers
        /// assign it before ActiveViewMode, because the setter starts the rebuild that reads it.
        /// </summary>
        private Guid userRepoGuid = Guid.Empty;
        /// <summary>
        /// Kept so that HelpClicked can bring back an existing, undisposed help window instead of
        /// opening a second one.
        /// </summary>
        private HelpForm helpForm;

        /// <summary>
        /// True while the search box holds text. SearchBoxTextChanged sets it, and PrepareListView
        /// uses it to choose between filtering the cached items and restoring or rebuilding the
        /// list.
        /// </summary>
        private bool isActiveViewModeFiltered;
        /// <summary>
        /// Tray icon created in CreateControls and owned by the components container, so Dispose
        /// removes it together with the form.
        /// </summary>
        private NotifyIcon notifyIcon;
        private ImageList allListViewImages;
        private CommandPane commandPane;
        private SearchListView searchListView;
        private ContextMenuView viewContextMenu;
        private ContextMenuStd stdContextMenu;
        /// <summary>
        /// Same menu type as stdContextMenu, but wired to the custom-repository add, edit and
        /// remove handlers, which write to the repository selected by UserRepoGuid.
        /// </summary>
        private ContextMenuStd usrContextMenu;
        private ContextMenuDevices devicesContextMenu;
        private ContextMenuFeed feedContextMenu;
        private ContextMenuNote noteContextMenu;
        /// <summary>
        /// Menu with log off, lock, suspend, hibernate, reboot and shutdown. It is not bound to the
        /// ListView; ShowComputerMenu opens it on a right click on the bottom strip.
        /// </summary>
        private ContextMenuComputer contextMenuComputer;
        // saves all unfiltered items in ListView if the user uses searching
        private ListViewItemEx[] unfilteredItems;

        /// <summary>
        /// Stays true until the first Initialize has built the child controls. Later Reinitialize
        /// calls skip CreateControls, so the controls and their handlers are created only once.
        /// </summary>
        private bool mustCreateControls = true;
        /// <summary>
        /// When true, the next PrepareUIForViewMode(Repository) builds every UI part, including the
        /// command pane and the loading label. It starts true and is set back to true whenever the
        /// view mode becomes Unknown, as it does in Uninitialize.
        /// </summary>
        private bool mustCreateCmdLnkPanel = true;

        #endregion

        #region con-/destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MainForm" /> class.
        /// </summary>
        public MainForm()
        {
            // Only the static layout of panels, grids and the loading label is built here. The
            // command pane, list, tray icon and menus are added later by CreateControls when
            // OnLoad runs Initialize.
            this.InitializeComponent(); // nothing to do here
        }

        #endregion

        #region properties

        private bool IsActiveViewModeFiltered
        {
            get { return this.isActiveViewModeFiltered; }
            set { this.isActiveViewModeFiltered = value; }
        }

        /// <summary>
        /// Snapshot of the list's items, taken on the first search keystroke, and null while no
        /// search is active. PrepareListView filters from it, and puts it back into the list when
        /// the search text is cleared.
        /// </summary>
        private ListViewItemEx[] UnfilteredItems
        {
            get { return this.unfilteredItems; }
            set { this.unfilteredItems = value; }
        }

        private HelpForm HelpForm
        {
            get { return this.helpForm; }
            set { this.helpForm = value; }
        }

        /// <summary>
        /// Assigning a view mode runs PrepareUIForViewMode, which rebuilds the UI for that mode. A
        /// false result puts the previous value back.
        /// </summary>
        private Repository ActiveViewMode
        {
            get { return this.activeViewMode; }
            set
            {
                // Assigning the built-in mode that is already shown does nothing. While the
                // current mode is Custom, any assignment passes, because two custom repositories
                // share that enum value and differ only by UserRepoGuid. Example: switching from
                // one custom repository to another keeps Custom, yet the list must still be
                // rebuilt.
                if (this.activeViewMode != value || this.activeViewMode == Repository.Custom)
                {
                    Repository previousViewMode = this.activeViewMode;

                    // The old mode is kept in previousViewMode so a failed preparation can restore it.
                    this.activeViewMode = value; // then backup for rollback

                    if (!this.PrepareUIForViewMode(value)) // when failed, rollback to old state
                    {
                        this.activeViewMode = previousViewMode;
                    }
                }
            }
        }

        private Guid UserRepoGuid
        {
            get { return this.userRepoGuid; }
            set { this.userRepoGuid = value; }
        }

        /// <summary>
        /// Resolves the repository behind the current view: the custom repository keyed by
        /// UserRepoGuid in Custom mode, otherwise the built-in repository for the enum value. Sort
        /// column, sort order and view are read from it and saved to it.
        /// </summary>
        private IRepository ActiveRepository
        {
            get
            {
                if (this.ActiveViewMode == Repository.Custom)
                {
                    return RepositoryManager.Instance.GetCustomRepository(this.UserRepoGuid);
                }

                return RepositoryManager.Instance.GetBaseRepository(this.ActiveViewMode);
            }
        }

        /// <summary>
        /// These shortcuts into searchListView can only be used after CreateControls has created
        /// it.
        /// </summary>
        private ListViewEx ListView
        {
            get { return this.searchListView.ListView; }
        }

        private SearchBox SearchBox
        {
            get { return this.searchListView.SearchBox; }
        }

        #endregion
        #region CreateControls

        /// <summary>
        /// Creates all child controls.
        /// </summary>
        private void CreateControls()
        {
            // Called once, from Initialize, after the designer layout exists. Layout is suspended
            // on the form, the command pane and the search list view while they are configured,
            // and resumed at the end in the reverse order.
            this.SuspendLayout(); // start command pane

            // help form
            this.HelpForm = new HelpForm();

            // main menu
            this.components = new Container();

            // windows form items
            this.notifyIcon = new NotifyIcon(this.components);

            // state related stuff
            this.allListViewImages = new ImageList();

            // The command pane only gets its layout properties here. PrepareCommandPane fills it
            // with links once the first full UI build runs.
            this.commandPane = new CommandPane();
            this.commandPane.SuspendLayout();

            // search list view
            this.searchListView = new SearchListView();
            this.searchListView.SuspendLayout();

            // building ContextMenu of ListView
            this.viewContextMenu = new ContextMenuView(this.ListView);
            // The standard menus get this form's add, edit and remove handlers. Every menu is
            // bound to the shared ListView, and PrepareListViewContextMenu later picks which one
            // the ListView shows.
            this.stdContextMenu = new ContextMenuStd(this.ListView, this.AddItemClicked, this.EditItemClicked, this.RemoveItemClicked);
            this.usrContextMenu = new ContextMenuStd(this.ListView, this.AddUsrItemClicked, this.EditUsrItemClicked, this.RemoveUsrItemClicked);
            this.devicesContextMenu = new ContextMenuDevices(this.ListView);
            // The feed menu also gets RefreshFeedsClicked, which requests a reload that fetches
            // the feeds again.
            this.feedContextMenu = new ContextMenuFeed(this.ListView, this.AddFeedItemClicked, this.EditFeedItemClicked, this.RemoveFeedItemClicked, this.RefreshFeedsClicked);
            this.noteContextMenu = new ContextMenuNote(this.ListView, this.AddNoteItemClicked, this.EditNoteItemClicked, this.RemoveNoteItemClicked);
            // Only the power and session actions are wired here. ShowComputerMenu displays this
            // menu at the mouse position.
            this.contextMenuComputer = new ContextMenuComputer(this.LogOffClicked, this.LockClicked, this.SuspendClicked, this.HibernateClicked, this.RebootClicked, this.ShutdownClicked);
            // The second and third sort-column entries are passed as null for every menu except
            // devices and notes, so only those two lists offer sorting by more than the first
            // column.
            this.viewContextMenu.AddViewAndSortMenuItems(this.SortAscendingClicked, this.SortDescendingClicked, this.SortColumnOneClicked, null, null, this.ViewDetailClicked, this.ViewTileClicked);
            this.stdContextMenu.AddViewAndSortMenuItems(this.SortAscendingClicked, this.SortDescendingClicked, this.SortColumnOneClicked, null, null, this.ViewDetailClicked, this.ViewTileClicked);
            this.usrContextMenu.AddViewAndSortMenuItems(this.SortAscendingClicked, this.SortDescendingClicked, this.SortColumnOneClicked, null, null, this.ViewDetailClicked, this.ViewTileClicked);
            this.devicesContextMenu.AddViewAndSortMenuItems(this.SortAscendingClicked, this.SortDescendingClicked, this.SortColumnOneClicked, this.SortColumnTwoClicked, this.SortColumnThreeClicked, this.ViewDetailClicked, this.ViewTileClicked);
            this.feedContextMenu.AddViewAndSortMenuItems(this.SortAscendingClicked, this.SortDescendingClicked, this.SortColumnOneClicked, null, null, this.ViewDetailClicked, this.ViewTileClicked);
            this.noteContextMenu.AddViewAndSortMenuItems(this.SortAscendingClicked, this.SortDescendingClicked, this.SortColumnOneClicked, this.SortColumnTwoClicked, this.SortColumnThreeClicked, this.ViewDetailClicked, this.ViewTileClicked);

            // create all forms and controls to show
            // 
            // notifyIcon
            // 
            this.notifyIcon.Icon = Resources.app;
            this.notifyIcon.Text = Resources.appText;
            this.notifyIcon.Visible = true;
            // A left click toggles the window and a right click closes the form; see
            // NotifyIconClicked.
            this.notifyIcon.MouseClick += this.NotifyIconClicked;

            // 
            // allListViewImages
            // 
            this.allListViewImages.ColorDepth = ColorDepth.Depth32Bit;
            // 32 by 32 images at 32-bit depth. The same list serves as SmallImageList and
            // LargeImageList, and PrepareListViewImageList refills it on every image rebuild.
            this.allListViewImages.ImageSize = new Size(32, 32);
            this.allListViewImages.TransparentColor = Color.Transparent;

            // 
            // commandPane
            // 
            this.commandPane.AutoScroll = true;
            this.commandPane.AutoScrollMargin = new Size(0, 2);
            this.commandPane.BackColor = Color.Transparent;
            this.commandPane.BorderStyle = BorderStyle.FixedSingle;
            this.commandPane.Dock = DockStyle.Fill;
            this.commandPane.Location = new Point(0, 0);
            this.commandPane.Name = "commandPane";
            this.commandPane.Padding = new Padding(0);
            this.commandPane.Size = new Size(200, 438);

            // 
            // searchListView
            // 
            this.searchListView.Dock = DockStyle.Fill;
            this.searchListView.Location = new Point(0, 0);
            this.searchListView.Name = "searchListView";
            this.searchListView.Padding = new Padding(0);
            this.searchListView.Size = new Size(433, 438);
            // Every change of the search text reaches SearchBoxTextChanged, which drives
            // filtering.
            this.searchListView.SearchBoxTextChanged += this.SearchBoxTextChanged;

            // add panel controls
            this.panel2.Controls.Add(this.commandPane);
            this.panel4.Controls.Add(this.searchListView);

            // no tab stops
            this.TabStop = false;

            // end command pane
            this.searchListView.ResumeLayout(false);
            this.searchListView.PerformLayout();
            this.commandPane.ResumeLayout(false);
            this.commandPane.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        #region PrepareControls

        #region command panes

        /// <summary>
        /// Prepares the command link pane.<br />
        /// It will be the command link pane, based on the current repository manager state.
        /// </summary>
        private void PrepareCommandPane()
        {
            // The pane is emptied and rebuilt from scratch, so a call after a settings change
            // leaves no stale links.
            this.commandPane.Clear();
            this.commandPane.SuspendLayout();

            // Each flag lets its divider be inserted at most once while the visible built-in
            // repositories are walked.
            bool dvDividerAdded = false;
            bool nfDividerAdded = false;
            bool edDividerAdded = false;

            // Links appear in the enumeration order of BaseRepositories.Keys. Hidden repositories
            // are skipped entirely, and they trigger no divider either.
            foreach (Repository repos in RepositoryManager.Instance.BaseRepositories.Keys)
            {
                if (RepositoryManager.Instance.BaseRepositories[repos].IsVisible)
                {
                    // The divider before the first visible Devices, SpecialFolders or WinTools
                    // link is only added when Favorites is visible.
                    if (!dvDividerAdded && RepositoryManager.Instance.BaseRepositories[Repository.Favorites].IsVisible)
                    {
                        if (repos == Repository.Devices || repos == Repository.SpecialFolders || repos == Repository.WinTools)
                        {
                            this.commandPane.AddDivider();
                            dvDividerAdded = true;
                        }
                    }

                    if (!nfDividerAdded)
                    {
                        // This divider precedes the first visible Feeds or Notes link, and only
                        // when at least one visible repository has an enum value from 1 to 4.
                        if (RepositoryManager.Instance.BaseRepositories.Any(itm => itm.Value.IsVisible && (int)itm.Key >= 1 && (int)itm.Key <= 4))
                        {
                            if (repos == Repository.Feeds || repos == Repository.Notes)
                            {
                                this.commandPane.AddDivider();
                                nfDividerAdded = true;
                            }
                        }
                    }

                    if (!edDividerAdded)
                    {
                        // Same pattern for the application categories: the divider goes before the
                        // first visible Utilities, Development, Games, Internet, Multimedia or
                        // Office link when any visible repository has an enum value from 1 to 6.
                        if (RepositoryManager.Instance.BaseRepositories.Any(itm => itm.Value.IsVisible && (int)itm.Key >= 1 && (int)itm.Key <= 6))
                        {
                            if (repos == Repository.Utilities || repos == Repository.Development || repos == Repository.Games || repos == Repository.Internet || repos == Repository.Multimedia || repos == Repository.Office)
                            {
                                this.commandPane.AddDivider();
                                edDividerAdded = true;
                            }
                        }
                    }

                    // The link is identified by the value that StdRepositoriesDictEG gives for the
                    // repository. CmdLnkClicked reads the clicked link's Tag as a Guid and maps it
                    // back with StdRepositoriesDictGE.
                    this.commandPane.AddCmdLnk(RepositoryInfo.StdRepositoriesDictEG[repos], this.CmdLnkClicked);
                }
            }

            // The separator between built-in and custom links needs at least one visible entry on
            // each side. Example: with every built-in repository hidden and two custom ones
            // visible, no divider is drawn.
            if (RepositoryManager.Instance.CustomRepositories.Any(itm => itm.Value.IsVisible))
            {
                if (RepositoryManager.Instance.BaseRepositories.Any(itm => itm.Value.IsVisible))
                {
                    this.commandPane.AddDivider(); // only add seperator if there is minimal one custom repository
                }
            }

            string cmdName;
            Bitmap cmdImage;
            foreach (Guid repos in RepositoryManager.Instance.CustomRepositories.Keys)
            {
                if (RepositoryManager.Instance.CustomRepositories[repos].IsVisible)
                {
                    cmdName = RepositoryManager.Instance.CustomRepositories[repos].Name;
                    // A custom link is keyed by the repository GUID and wired to UsrCmdLnkClicked.
                    // Its image is extracted at medium size from the repository's ImageLink.
                    cmdImage = ExtractIcon.GetBitmapIndexedMedium(RepositoryManager.Instance.CustomRepositories[repos].ImageLink);

                    this.commandPane.AddUsrCmdLnk(repos, cmdName, cmdImage, this.UsrCmdLnkClicked);
                }
            }

            // ResumeLayout(true) lays out the rebuilt pane at once.
            this.commandPane.ResumeLayout(true);
        }

        #endregion

        #region search box

        /// <summary>
        /// Sets the search box into a initial state.<br />
        /// It will be the empty search text box, based on the current repository.<br />
        /// It means that no search will be started if users enter nonsense values.
        /// </summary>
        private void PrepareSearchBox()
        {
            // check if current view mode was a filtered one
            if (this.UnfilteredItems != null)
            {
                // reset search box, and then clear unfilteredItems
                // -> search box changed events will be fired BEFORE the forms handler methods
                this.SearchBox.Reset();
                // With the field back at null, the next keystroke in the new view takes a fresh
                // snapshot of that view's items instead of filtering the old one.
                Array.Clear(this.UnfilteredItems, 0, this.UnfilteredItems.Length);
                this.UnfilteredItems = null;
            }
        }

        #endregion

        #region list view

        /// <summary>
        /// Prepares the list view for specified view mode.<br />
        /// This will sets the list views content and sets its sort comparer object based on the current repository.
        /// </summary>
        /// <param name="viewMode">active view mode.</param>
        /// <param name="forceReload">if set to <c>true</c> forces reloading contents.</param>
        private void PrepareListView(Repository viewMode, bool forceReload)
        {
            // Three paths lead through here. A non-empty search filters the cached snapshot, a
            // search that was just emptied puts the snapshot back, and otherwise the list is
            // rebuilt from the repository. All three run between the BeginUpdate and EndUpdate
            // calls made by the view-mode worker.
            if (this.IsActiveViewModeFiltered)
            {
                // only activate pre-filtered items
                List<ListViewItemEx> matchingItems = new List<ListViewItemEx>();

                // The term is upper-cased once with the invariant culture, so ContainsText
                // receives the same form for every item. Example: typing note passes NOTE.
                string searchTerm = this.SearchBox.Text.ToUpperInvariant();
                // Filtering starts from the full snapshot, not from the items currently shown, so
                // deleting characters can widen the result again.
                foreach (ListViewItemEx listItem in this.UnfilteredItems)
                {
                    // get item data for filter information
                    IRepositoryItem item = listItem.Tag as IRepositoryItem;

                    // Items whose Tag is not a repository item never match and drop out of the
                    // filtered list.
                    if (item != null)
                    {
                        if (item.ContainsText(searchTerm))
                        {
                            matchingItems.Add(listItem);
                        }
                    }
                }

                // finally insert new items
                if (this.ListView.Items.Count != matchingItems.Count)
                {
                    // remove all not proper to search term
                    foreach (ListViewItemEx listItem in this.ListView.Items)
                    {
                        // Items missing from the match list leave the ListView. The list is only
                        // changed when its count differs from the match count; an equal count
                        // leaves it as it is shown.
                        if (!matchingItems.Contains(listItem))
                        {
                            // The group is saved and set again after removal, so the cached item
                            // still carries it when a later search or the restore path adds it
                            // back.
                            ListViewGroup itemGroup = listItem.Group;
                            this.ListView.Items.Remove(listItem);
                            listItem.Group = itemGroup;
                        }
                    }

                    // add all proper to search term
                    foreach (ListViewItemEx listItem in matchingItems)
                    {
                        // The Contains check keeps items that stayed visible from being added
                        // twice.
                        if (!this.ListView.Items.Contains(listItem))
                        {
                            this.ListView.Items.Add(listItem);
                        }
                    }
                }
            }
            else
            {
                // A snapshot without active filtering means the search text was just cleared.
                // Every cached item not yet shown is added back and the snapshot is released,
                // without reloading from the repository.
                if (this.UnfilteredItems != null)
                {
                    // restore ListViewItemEx-cache
                    foreach (ListViewItemEx listItem in this.UnfilteredItems)
                    {
                        if (!this.ListView.Items.Contains(listItem))
                        {
                            this.ListView.Items.Add(listItem);
                        }
                    }

                    // reset
                    Array.Clear(this.UnfilteredItems, 0, this.UnfilteredItems.Length);
                    this.UnfilteredItems = null;
                }
                else
                {
                    // empty the complete ListView
                    this.ListView.ItemCheck -= this.ListViewItemCheck;
                    this.ListView.KeyUp -= this.ListViewKeyUp;
                    this.ListView.MouseDoubleClick -= this.ListViewMouseDoubleClick;
                    this.ListView.DragEnter -= this.ListViewDragEnter;
                    this.ListView.DragDrop -= this.ListViewDragDrop;

                    // The image lists are unhooked here, and PrepareListViewImageList sets them
                    // again after refilling them.
                    this.ListView.SmallImageList = null;
                    this.ListView.LargeImageList = null;

                    this.ListView.Groups.Clear();
                    this.ListView.Items.Clear();
                    // Sorter state is cleared. PrepareListViewContextMenu later applies the saved
                    // column and order of the active repository.
                    this.columnSorterStd.Reset();
                    this.columnSorterDevices.Reset();
                    this.columnSorterNotes.Reset();
                    this.columnSorterNumeral.Reset();
                    // Column headers are disposed before the collection is cleared. The Feeds case
                    // below adds its own single header.
                    foreach (ColumnHeader columnHeader in this.ListView.Columns)
                    {
                        columnHeader.Dispose();
                    }

                    this.ListView.Columns.Clear();

                    // add repository-related things
                    switch (viewMode)
                    {
                        // Each case fills the list through the repository's
                        // AddRepositoryToListView and picks the matching sorter. The default case
                        // covers the remaining built-in categories.
                        case Repository.Favorites:
                            RepositoryManager.Instance.GetBaseRepository(Repository.Favorites).AddRepositoryToListView(this.ListView);

                            this.ListView.ListViewItemSorter = this.columnSorterStd;
                            break;

                        case Repository.Devices:
                            RepositoryManager.Instance.GetBaseRepository(Repository.Devices).AddRepositoryToListView(this.ListView);

                            this.ListView.ListViewItemSorter = this.columnSorterDevices;
                            break;

                        case Repository.SpecialFolders:
                            RepositoryManager.Instance.GetBaseRepository(Repository.SpecialFolders).AddRepositoryToListView(this.ListView);

                            this.ListView.ListViewItemSorter = this.columnSorterNumeral;
                            break;

                        case Repository.WinTools:
                            RepositoryManager.Instance.GetBaseRepository(Repository.WinTools).AddRepositoryToListView(this.ListView);

                            this.ListView.ListViewItemSorter = this.columnSorterStd;
                            break;

                        case Repository.Feeds:
                            this.ListView.EndUpdate(); // this is important, so order is fixed
                            this.ListView.Refresh();
                            this.ListView.BeginUpdate();

                            // Feeds get one 200-pixel column titled with the repository text.
                            // Their groups and items come from FeedsWorkerDoWork, not from
                            // AddRepositoryToListView.
                            this.ListView.AddColumnHeader(RepositoryInfo.RepositoryText(viewMode), 200, HorizontalAlignment.Left);

                            this.ListView.ListViewItemSorter = this.columnSorterNumeral;

                            // provide feed RSS content on another thread
                            using (BackgroundWorkerEx feedReadWorker = new BackgroundWorkerEx())
                            {
                                // Progress reporting lets the wait form show which feed is being
                                // loaded.
                                feedReadWorker.WorkerReportsProgress = true;

                                feedReadWorker.DoWork += this.FeedsWorkerDoWork;
                                feedReadWorker.ProgressChanged += this.FeedsWorkerProgressChanged;
                                feedReadWorker.RunWorkerCompleted += this.FeedsWorkerRunWorkerCompleted;

                                using (WaitForm waitForm = new WaitForm())
                                {
                                    feedReadWorker.Tag = waitForm; // to close the form later!
                                    // forceReload travels as the worker argument into
                                    // FeedsWorkerDoWork, which passes it to ReadFeedItems. The
                                    // worker starts before ShowDialogModal, which blocks here
                                    // until FeedsWorkerRunWorkerCompleted closes the wait form.
                                    feedReadWorker.RunWorkerAsync(forceReload);

                                    waitForm.Text = Resources.waitFormFeedsTitle;
                                    this.ShowDialogModal(waitForm);
                                }

                                // The handlers are removed once the dialog has returned, before
                                // the using block disposes the worker.
                                feedReadWorker.DoWork -= this.FeedsWorkerDoWork;
                                feedReadWorker.ProgressChanged -= this.FeedsWorkerProgressChanged;
                                feedReadWorker.RunWorkerCompleted -= this.FeedsWorkerRunWorkerCompleted;
                            }

                            break;

                        case Repository.Notes:
                            RepositoryManager.Instance.GetBaseRepository(Repository.Notes).AddRepositoryToListView(this.ListView);

                            this.ListView.ListViewItemSorter = this.columnSorterNotes;
                            break;

                        case Repository.Custom:
                            // This case reads UserRepoGuid, so it must already name the chosen
                            // repository when the rebuild runs.
                            RepositoryManager.Instance.GetCustomRepository(this.UserRepoGuid).AddRepositoryToListView(this.ListView);

                            this.ListView.ListViewItemSorter = this.columnSorterStd;
                            break;

                        default:
                            RepositoryManager.Instance.GetBaseRepository(viewMode).AddRepositoryToListView(this.ListView);

                            this.ListView.ListViewItemSorter = this.columnSorterStd;
                            break;
                    }

                    // build background image
                    int alpha = 0;
                    // Alpha stays 0 for modes that have their own big transparent image.
                    Bitmap background = RepositoryInfo.RepositoryImageBigTransparent(viewMode);
                    // A null image means this mode has no built-in background, as with Custom. The
                    // custom repository's icon is then used with alpha 160, which needs
                    // UserRepoGuid to be a key of CustomRepositories.
                    if (background == null)
                    {
                        // there is no such background, take custom repository item link and convert it to background
                        alpha = 160;
                        background = ExtractIcon.GetBitmapIndexedLarge(RepositoryManager.Instance.CustomRepositories[this.UserRepoGuid].ImageLink);
                    }

                    this.ListView.SetBackgroundImage(background, alpha);

                    // add repository events
                    this.ListView.ItemCheck += this.ListViewItemCheck;
                    this.ListView.KeyUp += this.ListViewKeyUp;
                    this.ListView.MouseDoubleClick += this.ListViewMouseDoubleClick;
                    this.ListView.DragEnter += this.ListViewDragEnter;
                    this.ListView.DragDrop += this.ListViewDragDrop;
                }
            }
        }

        /// <summary>
        /// Prepares the list view image list, to show item icons related to view mode.
        /// </summary>
        /// <param name="viewMode">active view mode.</param>
        private void PrepareListViewImageList(Repository viewMode)
        {
            // empty all unused icons
            foreach (Image image in this.allListViewImages.Images)
            {
                // Old images are disposed before the list is cleared, so each rebuild starts from
                // an empty image list.
                image.Dispose();
            }

            this.allListViewImages.Images.Clear();

            // add repository-related things
            switch (viewMode)
            {
                case Repository.Feeds:
                    // Feeds and notes share one document icon, so every item gets image index 0.
                    this.allListViewImages.Images.Add(Resources._32_docFeed);

                    // add all image indiced for feeds
                    foreach (ListViewItemEx item in this.ListView.Items)
                    {
                        item.ImageIndex = 0;
                    }

                    break;

                case Repository.Notes:
                    this.allListViewImages.Images.Add(Resources._32_docText);

                    // add all image indiced for notes
                    foreach (ListViewItemEx item in this.ListView.Items)
                    {
                        item.ImageIndex = 0;
                    }

                    break;

                default:
                    // build image list from items in current view
                    foreach (ListViewItemEx item in this.ListView.Items)
                    {
                        // Other modes take each item's icon from its ItemLink. Items without a
                        // repository item in their Tag, or whose icon cannot be extracted, keep
                        // their current ImageIndex.
                        IRepositoryItem repoItem = item.Tag as IRepositoryItem;
                        if (repoItem != null)
                        {
                            Icon itemIcon = ExtractIcon.GetIconLarge(repoItem.ItemLink);
                            if (itemIcon != null)
                            {
                                // Icons are keyed by a hash of their bitmap, so items with the
                                // same icon share one image-list entry instead of adding
                                // duplicates.
                                // The image list keeps its own copy, so the icon and its bitmap
                                // are released.
                                Bitmap itemIconBitmap = itemIcon.ToBitmap();
                                string itemIconHash = ExtractIcon.ComputeHash(itemIconBitmap);
                                itemIconBitmap.Dispose();

                                // add icon if not already there
                                if (!this.allListViewImages.Images.ContainsKey(itemIconHash))
                                {
                                    // Example: three items that point to the same program produce
                                    // one hash. Only the first adds an entry, and all three get
                                    // the same index.
                                    this.allListViewImages.Images.Add(itemIconHash, itemIcon);
                                }

                                // The index is looked up by key, so it is right whether the icon
                                // was just added or was already present.
                                item.ImageIndex = this.allListViewImages.Images.IndexOfKey(itemIconHash);
                                itemIcon.Dispose();
                            }
                        }
                    }

                    break;
            }

            // Both image sizes are hooked up only after the list is complete, which undoes the
            // unhooking done in PrepareListView.
            this.ListView.SmallImageList = this.allListViewImages;
            this.ListView.LargeImageList = this.allListViewImages;
        }

        /// <summary>
        /// Prepares the list view context menu.<br />
        /// This means, choose user or system related context menu.
        /// </summary>
        /// <param name="viewMode">active view mode.</param>
        private void PrepareListViewContextMenu(Repository viewMode)
        {
            // build contexmenu
            switch (viewMode)
            {
                case Repository.Favorites:
                    // Favorites, SpecialFolders and WinTools get the menu with view and sort
                    // entries only. Every other built-in category gets the standard add, edit and
                    // remove menu.
                    this.ListView.ContextMenu = this.viewContextMenu;
                    break;

                case Repository.Devices:
                    this.ListView.ContextMenu = this.devicesContextMenu;
                    break;

                case Repository.SpecialFolders:
                    this.ListView.ContextMenu = this.viewContextMenu;
                    break;

                case Repository.Feeds:
                    this.ListView.ContextMenu = this.feedContextMenu;
                    break;

                case Repository.Notes:
                    this.ListView.ContextMenu = this.noteContextMenu;
                    break;

                case Repository.Custom:
                    this.ListView.ContextMenu = this.usrContextMenu;
                    break;

                case Repository.WinTools:
                    this.ListView.ContextMenu = this.viewContextMenu;
                    break;

                default:
                    this.ListView.ContextMenu = this.stdContextMenu;
                    break;
            }

            // repository specific settings
            this.SetSortColumn(this.ActiveRepository.SortColumn);
            // Together with the sort column set just above, this applies the repository's saved
            // sort again after PrepareListView reset the sorters. Both values come from
            // ActiveRepository rather than viewMode, so ActiveViewMode and UserRepoGuid must
            // already be set.
            this.SetSortOrder(this.ActiveRepository.SortOrder);

            ContextMenuView viewMenu = this.ListView.ContextMenu as ContextMenuView;
            if (viewMenu != null)
            {
                // The view check mark only exists on menus that are a ContextMenuView.
                viewMenu.SetViewChecked(this.ActiveRepository.View);
            }
        }

        /// <summary>
        /// Prepares the list view view.
        /// </summary>
        /// <param name="viewMode">active view mode.</param>
        private void PrepareListViewView(Repository viewMode)
        {
            // standard related things
            int tileHeight = 38;
            // The defaults are 38-pixel tiles and collapsible groups. Devices and Notes use
            // 46-pixel tiles, and WinTools, Notes and every mode handled by default switch to
            // normal groups. Example: Devices ends with 46 pixels and collapsible groups,
            // Favorites with 38 and collapsible.
            NativeMethods.ListViewGroupState groupState = NativeMethods.ListViewGroupState.Collapsible;

            // repository specific things
            switch (viewMode)
            {
                case Repository.Devices:
                    tileHeight = 46;
                    break;

                case Repository.WinTools:
                    groupState = NativeMethods.ListViewGroupState.Normal;
                    break;

                case Repository.Notes:
                    groupState = NativeMethods.ListViewGroupState.Normal;
                    tileHeight = 46;
                    break;

                case Repository.Favorites:
                    break;

                case Repository.SpecialFolders:
                    break;

                case Repository.Feeds:
                    break;

                default:
                    groupState = NativeMethods.ListViewGroupState.Normal;
                    break;
            }

            // Tile width is the same for every mode. The view is the one saved on the active
            // repository, which SetView updates.
            this.ListView.TileWidth = 206;
            this.ListView.TileHeight = tileHeight;
            this.ListView.View = this.ActiveRepository.View;
            this.ListView.SetGroupState(groupState);

            // finally select first item
            this.ListView.SelectFirstItem();
        }

        #endregion

        #region overrides

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is created only in CreateControls, so a form that never loaded skips
            // this. Disposing it also disposes the tray icon.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region windows forms designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.panel1 = new Panel();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.panel2 = new Panel();
            this.panel4 = new Panel();
            this.panel3 = new Panel();
            this.label1 = new Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = Color.Black;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Margin = new Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 18F));
            this.tableLayoutPanel1.Size = new Size(634, 456);
            this.tableLayoutPanel1.TabIndex = 0;
            this.tableLayoutPanel1.MouseDoubleClick += this.TableLayoutPanel1MouseDoubleClick;
            this.tableLayoutPanel1.MouseUp += this.TableLayoutPanel1MouseUp;
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.White;
            this.panel1.Controls.Add(this.tableLayoutPanel2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Margin = new Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(634, 438);
            this.panel1.TabIndex = 1;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.BackColor = Color.White;
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 200F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 1F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.panel2, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.panel4, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.panel3, 1, 0);
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            this.tableLayoutPanel2.Location = new Point(0, 0);
            this.tableLayoutPanel2.Margin = new Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new Size(634, 438);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.BackColor = Color.FromArgb(185, 215, 252);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Margin = new Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(200, 438);
            this.panel2.TabIndex = 0;
            // 
            // panel4
            // 
            this.panel4.BackColor = Color.White;
            this.panel4.Dock = DockStyle.Fill;
            this.panel4.Location = new Point(201, 0);
            this.panel4.Margin = new Padding(0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(433, 438);
            this.panel4.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.BackColor = Color.White;
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new Point(200, 0);
            this.panel3.Margin = new Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(1, 438);
            this.panel3.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Dock = DockStyle.Fill;
            this.label1.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(634, 438);
            this.label1.TabIndex = 1;
            this.label1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.ClientSize = new Size(634, 456);
            this.Controls.Add(this.tableLayoutPanel1);
            this.DoubleBuffered = true;
            this.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(640, 480);
            this.Name = "MainForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.TopMost = true;
            this.Activated += this.MainFormActivated;
            this.Deactivate += this.MainFormDeactivate;
            this.KeyUp += this.MainFormKeyUp;
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region windows forms designer generated components

        /// <summary>
        /// Created in CreateControls rather than in InitializeComponent; it owns the tray icon.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Outer grid with a stretching content row and an 18-pixel bottom strip. DrawGlassAreas
        /// turns that strip into glass, and the F6 key and ShowComputerMenu use it.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// Holds the content grid and label1, which shows the loading text while the grid is
        /// hidden. SearchClicked places its control here, so it covers both columns.
        /// </summary>
        private Panel panel1;
        /// <summary>
        /// Content grid with columns of 200 pixels, 1 pixel and the rest, for panel2, panel3 and
        /// panel4.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel2;
        private Panel panel2;
        /// <summary>
        /// Right column that hosts the search list view. History, settings and note controls are
        /// shown on top of it.
        /// </summary>
        private Panel panel4;
        private Panel panel3;
        /// <summary>
        /// Loading label. A full build sets its text at the start and empties it at the end.
        /// </summary>
        private Label label1;

        #endregion
        #endregion

        /// <summary>
        /// Passes the base window parameters through unchanged.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                return base.CreateParams;
            }
        }

        private bool MustCreateControls
        {
            get { return this.mustCreateControls; }
            set { this.mustCreateControls = value; }
        }

        private bool MustCreateCmdLnkPanel
        {
            get { return this.mustCreateCmdLnkPanel; }
            set { this.mustCreateCmdLnkPanel = value; }
        }

        /// <summary>
        /// Current settings. Initialize creates them, SettingsClicked replaces them before
        /// Reinitialize, and Uninitialize writes them and sets the field to null. SetLocation and
        /// the hotkey read them, so they are only valid between Initialize and Uninitialize.
        /// </summary>
        private SCConfiguration configuration;

        /// <summary>
        /// Toggles the window: it hides when visible unless doNotHide is set, otherwise it shows
        /// unless doNotShow is set. Every call in this form passes false twice, which gives a plain
        /// toggle. Nothing happens while a modal dialog is open, so the hotkey or a tray click
        /// cannot hide the owner of that dialog.
        /// </summary>
        public void ShowHideForm(bool doNotShow, bool doNotHide)
        {
            if (!this.IsDialogActive)
            {
                // main_form should be always rendered above all others!
                if (this.Visible && !doNotHide)
                {
                    // hide
                    WindowAnimation.FadeFormOut(this);

                    // reduce memory usage after user action, not while the app is running
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    // The second Collect reclaims objects whose finalizers ran during the wait.
                    GC.Collect();
                }
                else
                {
                    if (!doNotShow)
                    {
                        // show
                        this.SetLocation();
                        // The position is recomputed before fading in, so a changed screen, anchor
                        // or work area takes effect on each show.
                        WindowAnimation.FadeFormIn(this);
                        this.SetToForeground();
                    }
                }
            }
        }

        /// <summary>
        /// True only while ShowDialogModal or ShowTaskDialogModal waits on a dialog; ShowHideForm
        /// ignores requests during that time.
        /// </summary>
        private bool isDialogActive;

        private bool IsDialogActive
        {
            get { return this.isDialogActive; }
            set { this.isDialogActive = value; }
        }

        #region forms events

        protected override bool OnInitSystemMenu()
        {
            // A false base result leaves the window menu unchanged. Otherwise the standard
            // restore, move, size, minimize and maximize entries are removed along with the first
            // remaining item, and custom entries are added.
            if (!base.OnInitSystemMenu())
            {
                return false;
            }

            this.FormSystemMenu.RemoveRestore();
            this.FormSystemMenu.RemoveMove();
            this.FormSystemMenu.RemoveSize();
            this.FormSystemMenu.RemoveMinimize();
            this.FormSystemMenu.RemoveMaximize();
            this.FormSystemMenu.RemoveMenu(0, false);

            // Each insertion goes before SC_CLOSE, so the entries end up in the order written:
            // search, separator, settings, history, help, info, separator, then Close.
            this.FormSystemMenu.InsertMenu(NativeMethods.WM_SysCommand.SC_CLOSE, SearchId, Resources.search, true);
            this.FormSystemMenu.InsertSeparator(NativeMethods.WM_SysCommand.SC_CLOSE, true);
            this.FormSystemMenu.InsertMenu(NativeMethods.WM_SysCommand.SC_CLOSE, SettingsId, Resources.settings, true);
            this.FormSystemMenu.InsertMenu(NativeMethods.WM_SysCommand.SC_CLOSE, HistoryId, Resources.history, true);
            this.FormSystemMenu.InsertMenu(NativeMethods.WM_SysCommand.SC_CLOSE, HelpId, Resources.help, true);
            this.FormSystemMenu.InsertMenu(NativeMethods.WM_SysCommand.SC_CLOSE, InfoId, Resources.info, true);
            this.FormSystemMenu.InsertSeparator(NativeMethods.WM_SysCommand.SC_CLOSE, true);

            // Each custom entry and Close get a 16-pixel bitmap, looked up by the same IDs used
            // for insertion.
            this.FormSystemMenu.SetMenuItemBitmap(SearchId, Resources._16_search, true);
            this.FormSystemMenu.SetMenuItemBitmap(SettingsId, Resources._16_tool, true);
            this.FormSystemMenu.SetMenuItemBitmap(HistoryId, Resources._16_clock, true);
            this.FormSystemMenu.SetMenuItemBitmap(HelpId, Resources._16_light, true);
            this.FormSystemMenu.SetMenuItemBitmap(InfoId, Resources._16_info, true);
            this.FormSystemMenu.SetMenuItemBitmap(NativeMethods.WM_SysCommand.SC_CLOSE, Resources._16_cancel, true);

            return true;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e); // redirected

            // Initialize runs after the base load. It builds the controls on the first load and
            // selects the startup repository.
            this.Initialize();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Uninitialize saves repositories and configuration before the base closing logic
            // runs.
            this.Uninitialize();

            base.OnClosing(e); // redirected
        }

        protected override void OnDwmCompositionChanged()
        {
            // Glass or classic colors are recomputed whenever desktop composition is switched.
            this.DrawGlassAreas();
        }

        protected override bool OnNcrButtonOnCloseUp(Message message)
        {
            // Toggles the window and reports the message as handled by returning true.
            this.ShowHideForm(false, false); // reverse doNotShow=false, doNotHide=false

            return true;
        }

        protected override void OnHotkey()
        {
            // The global hotkey installed in Initialize toggles the window in the same way.
            this.ShowHideForm(false, false); // reverse doNotShow=false, doNotHide=false
        }

        protected override void OnDeviceChanged()
        {
            // Only the Devices view reflects device changes, so only that view is reloaded, for
            // the same mode, with UIPart.AllListViewComplete.
            if (this.ActiveViewMode == Repository.Devices)
            {
                // device changed, so update
                this.PrepareUIForViewMode(new UIThreadTag(this.ActiveViewMode, UIPart.AllListViewComplete));
            }
        }

        protected override void OnWorkAreaChanged()
        {
            // work area changed, why not recalculate my location, right?
            this.SetLocation();
        }

        #endregion

        #region initialize things while loading

        private void Initialize()
        {
            // The form's 640 by 480 minimum size is passed to the configuration.
            this.configuration = new SCConfiguration(this.MinimumSize.Width, this.MinimumSize.Height);

            // The two stored modifiers are combined with a bitwise OR into one modifier set for
            // the hotkey.
            this.InstallHotKey(this.configuration.HotKey, this.configuration.HotKeyModifier1 | this.configuration.HotKeyModifier2);
            this.SetLocation();
            this.DrawGlassAreas();

            if (this.MustCreateControls)
            {
                // Skipped on every call after the first, so Reinitialize reuses the existing
                // controls.
                this.CreateControls(); // create children
                this.MustCreateControls = false;
            }

            // These events are unsubscribed in Uninitialize, so a Reinitialize cycle leaves
            // exactly one subscription of each.
            this.OnInfo += this.InfoClicked;
            this.OnHelp += this.HelpClicked;
            this.OnHistory += this.HistoryClicked;
            this.OnSettings += this.SettingsClicked;
            this.OnSearch += this.SearchClicked;

            // initalize repository managnet object first, then choose repository
            this.UserRepoGuid = Guid.Empty;
            // Assigning the startup repository runs the setter, which starts the UI build for it.
            // UserRepoGuid is cleared first so that a stale custom GUID is not used.
            this.ActiveViewMode = this.configuration.StartupRepository;
        }

        private void Uninitialize()
        {
            // destroy hotkey if necessary
            this.UninstallHotKey();

            // unload any datasource to provide space for new data if any
            RepositoryManager.Instance.SaveRepositories();

            // save configuration
            this.configuration.WriteConfiguration();

            // uninitialize hold data
            this.UserRepoGuid = Guid.Empty;
            // Setting Unknown runs PrepareUIForViewMode(Unknown), which only raises
            // MustCreateCmdLnkPanel. The next Initialize therefore rebuilds everything, the
            // command pane included.
            this.ActiveViewMode = Repository.Unknown;

            // Unsubscribed in the reverse order of their subscription in Initialize.
            this.OnSearch -= this.SearchClicked;
            this.OnSettings -= this.SettingsClicked;
            this.OnHistory -= this.HistoryClicked;
            this.OnHelp -= this.HelpClicked;
            this.OnInfo -= this.InfoClicked;

            // Cleared last, because the configuration write above still needs it.
            this.configuration = null;
        }

        /// <summary>
        /// Reinitializes this instance.
        /// </summary>
        private void Reinitialize()
        {
            // Settings changes take effect through a full teardown and rebuild: Uninitialize
            // writes the current configuration, and Initialize then constructs a new
            // SCConfiguration instead of keeping the old object.
            this.Uninitialize();

            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();

            this.Initialize();
        }

        #endregion

        #region window drawings

        /// <summary>
        /// Draws areas which depending on the background color of the window.
        /// </summary>
        private void DrawGlassAreas()
        {
            // Set up the glass effect
            if (OSSupport.IsCompositionEnabled)
            {
                // With composition on, the content panel keeps a 1-pixel padding on Windows 8 or
                // later and none on older systems.
                this.panel1.Padding = OSSupport.IsEightOrBetter ? new Padding(1) : new Padding(0);
                this.tableLayoutPanel1.BackColor = Color.Black;

                // Only the bottom 18 pixels are extended into glass, the height of
                // tableLayoutPanel1's second row.
                Margins margins = new Margins(0, 0, 0, 18);
                GlassHelper.EnableGlassFrame(this, margins);
            }
            else
            {
                // DWM is not enabled, take classic colors
                this.panel1.Padding = new Padding(1);
                // Without composition the outer grid takes the active or inactive caption gradient
                // color, which MainFormActivated and MainFormDeactivate keep current.
                this.tableLayoutPanel1.BackColor = this.ContainsFocus ? SystemColors.GradientActiveCaption : SystemColors.GradientInactiveCaption;
            }
        }

        /// <summary>
        /// Sets the location and size.
        /// </summary>
        private void SetLocation()
        {
            // ScreenToShow is used as an index into AllScreens; a screen that is no longer
            // attached falls back to the first one.
            Screen chosenScreen = Screen.AllScreens[this.configuration.ScreenToShow < Screen.AllScreens.Length ? this.configuration.ScreenToShow : 0];

            Point cornerLocation;
            // The position starts at the top-left corner of the chosen screen's working area. Each
            // anchor offsets from there, with VerDistance moving horizontally, HorDistance moving
            // vertically, and a fixed 5-pixel gap everywhere but Center.
            cornerLocation = new Point(chosenScreen.WorkingArea.X, chosenScreen.WorkingArea.Y);

            switch (this.configuration.WindowAnchor)
            {
                case WindowAnchor.TopLeft:
                    cornerLocation.X += this.configuration.VerDistance + 5;
                    cornerLocation.Y += this.configuration.HorDistance + 5;
                    break;

                // Example: a working area at 0,0 sized 1920 by 1040, width 640, VerDistance 10 and
                // HorDistance 20 give X = 1920 - (640 + 10 + 5) = 1265 and Y = 20 + 5 = 25.
                case WindowAnchor.TopRight:
                    cornerLocation.X += chosenScreen.WorkingArea.Width;
                    cornerLocation.X -= this.configuration.Width + this.configuration.VerDistance + 5;
                    cornerLocation.Y += this.configuration.HorDistance + 5;
                    break;

                case WindowAnchor.BottomLeft:
                    cornerLocation.X += this.configuration.VerDistance + 5;
                    cornerLocation.Y += chosenScreen.WorkingArea.Height;
                    cornerLocation.Y -= this.configuration.Height + this.configuration.HorDistance + 5;
                    break;

                // With the same numbers and height 480, BottomRight gives X = 1265 and Y = 1040 -
                // (480 + 20 + 5) = 535.
                case WindowAnchor.BottomRight:
                    cornerLocation.X += chosenScreen.WorkingArea.Width;
                    cornerLocation.X -= this.configuration.Width + this.configuration.VerDistance + 5;
                    cornerLocation.Y += chosenScreen.WorkingArea.Height;
                    cornerLocation.Y -= this.configuration.Height + this.configuration.HorDistance + 5;
                    break;

                case WindowAnchor.Center:
                    // Center places the window in the middle of the work area, plus the distances.
                    cornerLocation.X += (chosenScreen.WorkingArea.Width - this.configuration.Width) / 2 + this.configuration.VerDistance;
                    // Example: X = (1920 - 640) / 2 + 10 = 650 and Y = (1040 - 480) / 2 + 20 =
                    // 300; integer division drops an odd half pixel.
                    cornerLocation.Y += (chosenScreen.WorkingArea.Height - this.configuration.Height) / 2 + this.configuration.HorDistance;
                    break;
            }

            // Size is also applied from the configuration on every show, because ShowHideForm
            // calls this before fading in. An anchor value not listed leaves the window at the
            // working area's top-left corner.
            this.Size = new Size(this.configuration.Width, this.configuration.Height);
            this.Location = new Point(cornerLocation.X, cornerLocation.Y);
        }

        /// <summary>
        /// Embeds a closable control over a panel. Focus moves to the command pane's parent, both
        /// panes get their overlay, the frame menu is disabled, and the control is added and
        /// brought to the front. While the frame menu is disabled, MainFormKeyUp and
        /// ShowComputerMenu ignore input.
        /// </summary>
        private void ShowRequestCloseControl(RequestCloseControl requestCloseControl, Panel panel)
        {
            this.CheckCommandPaneParentFocus();
            this.EnableOverlay(true);
            this.EnableFrameMenu(false);

            panel.Controls.Add(requestCloseControl);
            requestCloseControl.BringToFront();
        }

        /// <summary>
        /// Undoes ShowRequestCloseControl and disposes the control. The handler passed in is the
        /// one the caller subscribed, so the subscription is removed before the control is
        /// disposed.
        /// </summary>
        private void CloseRequestCloseControl(RequestCloseControl requestCloseControl, EventHandler<RequestCloseEventArgs> requestCloseHandler)
        {
            this.EnableOverlay(false);
            this.EnableFrameMenu(true);

            requestCloseControl.RequestClose -= requestCloseHandler;
            requestCloseControl.SendToBack();
            requestCloseControl.Dispose();
        }

        #region show dialog

        /// <summary>
        /// Wraps a blocking ShowDialog in the overlay and IsDialogActive. Unlike embedded controls,
        /// the frame menu stays enabled here.
        /// </summary>
        private DialogResult ShowDialogModal(Form form)
        {
            this.CheckCommandPaneParentFocus();
            this.EnableOverlay(true);

            this.IsDialogActive = true;
            // ShowDialog blocks here until the dialog closes, so the flag covers the dialog's
            // whole lifetime.
            DialogResult result = form.ShowDialog();
            this.IsDialogActive = false;

            this.EnableOverlay(false);

            return result;
        }

        private TaskDialogResult ShowTaskDialogModal(TaskDialog taskDialog)
        {
            this.CheckCommandPaneParentFocus();
            this.EnableOverlay(true);

            this.IsDialogActive = true;
            // Show blocks the same way until a button is chosen or the dialog is cancelled.
            TaskDialogResult result = taskDialog.Show();
            this.IsDialogActive = false;

            this.EnableOverlay(false);

            return result;
        }

        private void CheckCommandPaneParentFocus()
        {
            // Focus moves to the control that hosts the command pane (panel2) when that control is
            // not focused and can take focus.
            Control commandPaneParent = this.commandPane.Parent;
            if (commandPaneParent != null)
            {
                if (!commandPaneParent.Focused && commandPaneParent.CanFocus)
                {
                    commandPaneParent.Focus();
                }
            }
        }

        private void EnableFrameMenu(bool enableMenu)
        {
            // IsSystemMenuAccessible is also the gate checked by MainFormKeyUp and
            // ShowComputerMenu.
            this.IsSystemMenuAccessible = enableMenu;
        }

        private void EnableOverlay(bool enableOverlay)
        {
            // The overlays on the command pane and the search list view are shown and hidden
            // together.
            if (enableOverlay)
            {
                this.commandPane.ShowOverlay();
                this.searchListView.ShowOverlay();
            }
            else
            {
                this.commandPane.HideOverlay();
                this.searchListView.HideOverlay();
            }
        }

        #endregion

        #endregion

        #region user interactions

        /// <summary>
        /// Prepares ui for view mode.
        /// </summary>
        /// <param name="viewMode">active view mode.</param>
        /// <returns>trus if success, else ex.</returns>
        private bool PrepareUIForViewMode(Repository viewMode)
        {
            // Chooses which UI parts to rebuild for a view-mode change and hands them to the
            // UIThreadTag overload. Unknown builds nothing and only records that the next change
            // needs a complete build.
            switch (viewMode)
            {
                case Repository.Unknown:
                    this.MustCreateCmdLnkPanel = true;
                    return true;

                default:
                    // load and display "waiting" UI
                    if (this.MustCreateCmdLnkPanel)
                    {
                        // turn flag off and go recursive
                        this.MustCreateCmdLnkPanel = false;
                        // This calls the UIThreadTag overload, not this method again. UIPart.All
                        // also covers the command pane and the loading label.
                        return this.PrepareUIForViewMode(new UIThreadTag(viewMode, UIPart.All));
                    }

                    // A normal switch rebuilds list contents, view, images, context menu and
                    // search box, and keeps the existing command pane.
                    return this.PrepareUIForViewMode(new UIThreadTag(viewMode, UIPart.AllListView | UIPart.AllListViewView | UIPart.AllListViewImages | UIPart.AllListViewContextMenu | UIPart.SearchBox));
            }
        }

        /// <summary>
        /// Does the preparation of view mode stuff asynchornous!<br />
        /// -> own thread, with additional synchronized method for control manipulation.
        /// </summary>
        /// <param name="tag">The tag <see cref="UIThreadTag" /> (Repository and UIPart)</param>
        /// <returns>
        ///   <c>true</c> if task was successful
        /// </returns>
        private bool PrepareUIForViewMode(UIThreadTag tag)
        {
            using (BackgroundWorkerEx viewModeWorker = new BackgroundWorkerEx())
            {
                // The tag travels in the worker's Tag, so DoWork can read which mode and which
                // parts to build.
                viewModeWorker.Tag = tag;

                viewModeWorker.DoWork += this.PrepareUIForViewMode;
                viewModeWorker.RunWorkerCompleted += this.PrepareUIForViewModeCompleted;
                viewModeWorker.RunWorkerAsync();

                // True is returned as soon as the worker has been started, before any part is
                // built.
                return true;
            }
        }

        /// <summary>
        /// Do the view mode preparing process in background.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DoWorkEventArgs" /> instance containing the event data.</param>
        private void PrepareUIForViewMode(object sender, DoWorkEventArgs e)
        {
            // set startup stuff
            lock (this)
            {
                // Runs on a worker thread, so each control access below goes through Invoke onto
                // the UI thread and blocks until done. lock(this) keeps two preparations from
                // interleaving their steps.
                this.Invoke((MethodInvoker)delegate
                    {
                        this.Cursor = Cursors.WaitCursor;
                    });

                // get backgroundWorker, do some parameter checking. Then get inidcated tag, do some parameter checking
                BackgroundWorkerEx backgroundWorker = sender as BackgroundWorkerEx;
                // A sender that is not a BackgroundWorkerEx, or a Tag that is not a UIThreadTag,
                // leads to no work beyond the wait cursor.
                if (backgroundWorker != null)
                {
                    MethodInvoker modifyListViewImages = null;
                    MethodInvoker modifyListView = null;
                    MethodInvoker modifyListViewContextMenu = null;
                    MethodInvoker modifyListViewView = null;

                    UIThreadTag tag = backgroundWorker.Tag as UIThreadTag;
                    if (tag != null)
                    {
                        // determine, if view mode is already shown!
                        if (tag.IsPartToLoad(UIPart.All))
                        {
                            // A full build hides the content grid and shows the loading text in
                            // label1 until its last step.
                            this.Invoke((MethodInvoker)delegate
                                {
                                    this.label1.Text = Resources.loadingUserInterface;
                                    this.tableLayoutPanel2.Visible = false;
                                });
                        }

                        // load command link pane
                        if (tag.IsPartToLoad(UIPart.CmdLnkPanel))
                        {
                            // Only a full build includes the command pane, which is built before
                            // everything else.
                            this.Invoke(new MethodInvoker(this.PrepareCommandPane));
                        }

                        if (tag.IsPartToLoad(UIPart.SearchBox))
                        {
                            // The search box is reset before the list is rebuilt, so the snapshot
                            // of the old view is released first.
                            this.Invoke(new MethodInvoker(this.PrepareSearchBox));
                        }

                        // avoid flickering ListView while loading
                        this.Invoke((MethodInvoker)delegate
                            {
                                this.ListView.BeginUpdate();
                            });

                        // we have begin update, because of too much redrawing of the list while loading and sorting
                        if (tag.IsPartToLoad(UIPart.AllListView))
                        {
                            // List contents come first, because the image and context-menu steps
                            // depend on the items and the sorter this step sets.
                            modifyListView = delegate
                                                 {
                                                     this.PrepareListView(tag.ToViewMode, tag.ForceReload);
                                                 };

                            this.Invoke(modifyListView);
                        }

                        // load image list
                        if (tag.IsPartToLoad(UIPart.AllListViewImages))
                        {
                            // Images are built from ListView.Items, so this step has to follow the
                            // list step.
                            modifyListViewImages = delegate
                                                       {
                                                           this.PrepareListViewImageList(tag.ToViewMode);
                                                       };

                            this.Invoke(modifyListViewImages);
                        }

                        // load context menu information
                        if (tag.IsPartToLoad(UIPart.AllListViewContextMenu))
                        {
                            // Context-menu preparation applies the saved sort again, which sorts
                            // the items just loaded.
                            modifyListViewContextMenu = delegate
                                                            {
                                                                this.PrepareListViewContextMenu(tag.ToViewMode);
                                                            };

                            this.Invoke(modifyListViewContextMenu);
                        }

                        this.Invoke((MethodInvoker)delegate
                            {
                                // EndUpdate closes the batch before the view step, which changes
                                // tile size and view and selects the first item on the redrawn
                                // list.
                                this.ListView.EndUpdate();
                            });

                        // prepare list view view section
                        if (tag.IsPartToLoad(UIPart.AllListViewView))
                        {
                            modifyListViewView = delegate
                                                     {
                                                         this.PrepareListViewView(tag.ToViewMode);
                                                     };

                            this.Invoke(modifyListViewView);
                        }

                        // read everything in and reactivate controls
                        if (tag.IsPartToLoad(UIPart.All))
                        {
                            // A full build ends by clearing the loading text and showing the
                            // content grid again.
                            this.Invoke((MethodInvoker)delegate
                                {
                                    this.label1.Text = string.Empty;
                                    this.tableLayoutPanel2.Visible = true;
                                });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Closing things up after the preparation of view mode stuff is done.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RunWorkerCompletedEventArgs" /> instance containing the event data.</param>
        private void PrepareUIForViewModeCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // cleanup
            BackgroundWorkerEx backgroundWorker = sender as BackgroundWorkerEx;
            // Runs after DoWork finishes. The handlers are detached so the worker keeps no
            // reference to the form.
            if (backgroundWorker != null)
            {
                // remove attached event handlers first
                backgroundWorker.DoWork -= this.PrepareUIForViewMode;
                backgroundWorker.RunWorkerCompleted -= this.PrepareUIForViewModeCompleted;
            }

            if (e.Error != null)
            {
                // A failure in any step is raised again as UnrecoverableStateException with the
                // inner message; the cursor reset below is only reached when no error occurred.
                throw new UnrecoverableStateException(Resources.errorPrepareUIForViewMode, e.Error.Message);
            }

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Reads the feeds asynchornous!<br />
        /// -> own thread.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DoWorkEventArgs" /> instance containing the event data.</param>
        private void FeedsWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            List<ListViewItemEx> fullContentItemExList = new List<ListViewItemEx>();
            // Feed providers are read once, already ordered. Each provider becomes one group keyed
            // by its position in that order.
            IOrderedEnumerable<KeyValuePair<Guid, IRepositoryItem>> feedProviderDict = ((RepositoryFeeds)RepositoryManager.Instance.GetBaseRepository(Repository.Feeds)).ReadRepository(); // sorted alphabetically

            // create groups first and fill it with content, we have to use here a counter because we want to group it by number and not by name (has better performance)
            for (int currentCounter = 0; currentCounter < feedProviderDict.Count(); currentCounter++)
            {
                ((BackgroundWorkerEx)sender).ReportProgress((int)((double)(currentCounter + 1) / feedProviderDict.Count() * 100), new FeedUserState(feedProviderDict.ElementAt(currentCounter).Value.Text, currentCounter + 1, feedProviderDict.Count()));

                // Progress is reported before each provider is read. Example: with 3 providers the
                // percentages are 33, 66 and 100, because (counter + 1) / 3 * 100 is truncated to
                // an integer.
                ListViewGroup group = null;
                // Groups must be created on the ListView's thread. The key is the counter as text
                // and the header is the provider's name.
                this.ListView.Invoke((MethodInvoker)delegate
                    {
                        group = this.ListView.Groups.Add(currentCounter.ToString(CultureInfo.CurrentCulture), feedProviderDict.ElementAt(currentCounter).Value.Text);
                    });

                // load all feed items, but only when a group was added
                ListViewItemEx[] feedContent = ((RepositoryFeeds)RepositoryManager.Instance.GetBaseRepository(Repository.Feeds)).ReadFeedItems(feedProviderDict.ElementAt(currentCounter).Key, (bool)e.Argument);
                // The boolean worker argument is the forceReload flag from PrepareListView. A null
                // result leaves the group empty and without a Tag.
                if (feedContent != null)
                {
                    // The edit and remove feed handlers read this provider back through
                    // listItem.Group.Tag.
                    group.Tag = feedProviderDict.ElementAt(currentCounter).Value; // item data for refresh operation
                    foreach (ListViewItemEx item in feedContent)
                    {
                        item.Group = group;
                    }

                    // Items are gathered off the UI thread and added in a single AddRange at the
                    // end.
                    fullContentItemExList.AddRange(feedContent);
                }
            }

            // provide full feed items, as added before
            this.ListView.Invoke((MethodInvoker)delegate
                {
                    this.ListView.Items.AddRange(fullContentItemExList.ToArray());
                });
        }

        /// <summary>
        /// background worker progress.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ProgressChangedEventArgs" /> instance containing the event data.</param>
        private void FeedsWorkerProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread. It writes the current number, the total and the feed name
            // into the wait form's text through waitFormFeedsContent, and sets its progress bar to
            // the percentage.
            BackgroundWorkerEx worker = sender as BackgroundWorkerEx;
            if (worker != null)
            {
                WaitForm waitForm = worker.Tag as WaitForm;
                if (waitForm != null)
                {
                    FeedUserState tag = e.UserState as FeedUserState;
                    if (tag != null)
                    {
                        waitForm.Content = Resources.waitFormFeedsContent.FormatCC(tag.CurrentFeedNum, tag.MaxFeeds, tag.CurrentFeedName);
                        waitForm.ProgressBar.Value = e.ProgressPercentage;
                    }
                }
            }
        }

        /// <summary>
        /// Closes the wait form when the feeds worker has finished.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RunWorkerCompletedEventArgs" /> instance containing the event data.</param>
        /// <exception cref="UnrecoverableStateException">error in feeds worker thread</exception>
        private void FeedsWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            BackgroundWorkerEx worker = sender as BackgroundWorkerEx;
            if (worker != null)
            {
                WaitForm waitForm = worker.Tag as WaitForm;
                if (waitForm != null)
                {
                    // The wait form closes before any error is raised again, so ShowDialogModal in
                    // PrepareListView returns in both cases.
                    waitForm.CloseWait();
                    if (e.Error != null)
                    {
                        throw new UnrecoverableStateException(Resources.errorFeedsWorkerThread, e.Error.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Mains the form activated.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void MainFormActivated(object sender, EventArgs e)
        {
            // Applies only without composition, matching the classic colors that DrawGlassAreas
            // sets.
            if (!OSSupport.IsCompositionEnabled)
            {
                this.tableLayoutPanel1.BackColor = SystemColors.GradientActiveCaption;
            }
        }

        /// <summary>
        /// Mains the form deactivate.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void MainFormDeactivate(object sender, EventArgs e)
        {
            if (!OSSupport.IsCompositionEnabled)
            {
                this.tableLayoutPanel1.BackColor = SystemColors.GradientInactiveCaption;
            }
        }

        /// <summary>
        /// handle key combos.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="KeyEventArgs" /> instance containing the event data.</param>
        private void MainFormKeyUp(object sender, KeyEventArgs e)
        {
            // Form-level shortcuts. The form receives them before its child controls because
            // KeyPreview is on. All are ignored while an embedded control has disabled the frame
            // menu, and each handled key returns early so only one action runs.
            if (this.IsSystemMenuAccessible)
            {
                // Ctrl+P = print
                if (e.KeyCode == Keys.P && e.Modifiers == Keys.Control)
                {
                    // The capture is 10 pixels larger than the window and starts 5 pixels above
                    // and left of it, which leaves a 5-pixel margin on each side. The file in My
                    // Pictures is overwritten on each capture.
                    using (Bitmap bitmap = new Bitmap(this.Bounds.Width + 10, this.Bounds.Height + 10))
                    {
                        using (Graphics g = Graphics.FromImage(bitmap))
                        {
                            g.CopyFromScreen(this.Location.X - 5, this.Location.Y - 5, 0, 0, bitmap.Size);
                            bitmap.Save(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures) + "\\StartCompScreenshot.png");
                        }
                    }

                    e.Handled = true;
                    return;
                }

                // Alt+P = print delayed
                if (e.KeyCode == Keys.P && e.Modifiers == Keys.Alt)
                {
                    ElapsedEventHandler screenshotTimerElapsed = null;
                    // The delayed capture uses the same rectangle two seconds later. Afterwards
                    // the handler unsubscribes itself and disposes the timer that raised it.
                    screenshotTimerElapsed = (s, ea) =>
                        {
                            using (Bitmap bitmap = new Bitmap(this.Bounds.Width + 10, this.Bounds.Height + 10))
                            {
                                using (Graphics g = Graphics.FromImage(bitmap))
                                {
                                    g.CopyFromScreen(this.Location.X - 5, this.Location.Y - 5, 0, 0, bitmap.Size);
                                    bitmap.Save(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures) + "\\StartCompScreenshot.png");
                                }
                            }

                            Timer timer = s as Timer;
                            if (timer != null)
                            {
                                timer.Elapsed -= screenshotTimerElapsed;
                                timer.Dispose();
                            }
                        };

                    // With AutoReset false the timer fires once. SynchronizingObject set to the
                    // form makes Elapsed run on the UI thread, where the form's bounds are read.
                    Timer screenshotTimer = new Timer(2000);
                    screenshotTimer.AutoReset = false;
                    screenshotTimer.Elapsed += screenshotTimerElapsed;
                    screenshotTimer.SynchronizingObject = this;
                    screenshotTimer.Enabled = true;

                    e.Handled = true;
                    return;
                }

                // 1 key tip = F1 Help
                if (e.KeyCode == Keys.F1 && e.Modifiers == Keys.None)
                {
                    this.HelpClicked(this, EventArgs.Empty);
                    e.Handled = true;
                    return;
                }

                // 2 key tip = F2 Folder View
                if (e.KeyCode == Keys.F2 && e.Modifiers == Keys.None)
                {
                    this.ListView.Focus();
                    e.Handled = true;
                    return;
                }

                // 3 key tip = F3 Search
                if (e.KeyCode == Keys.F3 && e.Modifiers == Keys.None)
                {
                    this.SearchBox.Focus();
                    e.Handled = true;
                    return;
                }

                // 3 key tip = F3 + Shift Folder Search
                if (e.KeyCode == Keys.F3 && e.Modifiers == Keys.Shift)
                {
                    this.SearchClicked(this, EventArgs.Empty);
                    e.Handled = true;
                    return;
                }

                // 5 key tip = F5 Context Menu of Folder View in middle
                if (e.KeyCode == Keys.F5 && e.Modifiers == Keys.None)
                {
                    // reversed
                    Rectangle clientRect = this.RectangleToScreen(this.ClientRectangle);
                    // The title-bar height is the gap between the window's top and the client
                    // area's top in screen coordinates. Example: a window at 100,200 that is 640
                    // wide, with its client top at 230, has a height of 30, so the right click
                    // lands at 420,215.
                    int titlebarHeight = clientRect.Top - this.Top;

                    int clickX = this.Location.X + this.Width / 2;
                    int clickY = this.Location.Y + titlebarHeight / 2;
                    MouseHelper.DoMouseRightClick(clickX, clickY);

                    e.Handled = true;
                    return;
                }

                // 6 key tip = F6 Computer Menu on bottom
                if (e.KeyCode == Keys.F6 && e.Modifiers == Keys.None)
                {
                    Rectangle clientRect = this.RectangleToScreen(this.ClientRectangle);
                    // The strip height is the bottom frame plus the 18-pixel second row of
                    // tableLayoutPanel1. Example: window bottom 680 and client bottom 672 give 8 +
                    // 18 = 26, so the click goes to Y = 680 - 13 = 667, inside the strip that
                    // TableLayoutPanel1MouseUp serves.
                    int bottomStripHeight = this.Bottom - clientRect.Bottom + (int)this.tableLayoutPanel1.RowStyles[1].Height;

                    int clickX = this.Location.X + (this.Width / 2);
                    int clickY = (this.Location.Y + this.Height) - (bottomStripHeight / 2);
                    MouseHelper.DoMouseRightClick(clickX, clickY);

                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Opens the computer menu at the click position, relative to the clicked control, only for
        /// the right button and only while the frame menu is accessible.
        /// </summary>
        private void ShowComputerMenu(object sender, MouseEventArgs e)
        {
            Control ctrl = sender as Control;
            if (ctrl != null)
            {
                if (e.Button == MouseButtons.Right)
                {
                    if (this.IsSystemMenuAccessible)
                    {
                        this.contextMenuComputer.Show(ctrl, e.Location);
                    }
                }
            }
        }

        private void TableLayoutPanel1MouseUp(object sender, MouseEventArgs e)
        {
            this.ShowComputerMenu(sender, e);
        }

        private void TableLayoutPanel1MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Notifies the icon clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MouseEventArgs" /> instance containing the event data.</param>
        private void NotifyIconClicked(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    this.ShowHideForm(false, false); // reverse doNotShow=false, doNotHide=false
                    break;

                case MouseButtons.Right:
                    // A right click on the tray icon closes the form, and OnClosing then saves
                    // everything through Uninitialize.
                    this.Close();
                    break;
            }
        }

        /// <summary>
        /// Commands the link clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void CmdLnkClicked(object sender, EventArgs e)
        {
            CommandLink cmdLink = sender as CommandLink;
            if (cmdLink != null)
            {
                // The link's Tag holds a Guid, which is mapped back to the enum with
                // StdRepositoriesDictGE.
                Repository viewMode = RepositoryInfo.StdRepositoriesDictGE[(Guid)cmdLink.Tag];
                switch (viewMode)
                {
                    // Unknown and Custom are ignored here; custom repositories arrive through
                    // UsrCmdLnkClicked.
                    case Repository.Unknown:
                        break;

                    case Repository.Custom:
                        break;

                    default:
                        // The GUID is cleared before the mode is assigned, because the setter
                        // immediately starts the rebuild that reads UserRepoGuid.
                        this.UserRepoGuid = Guid.Empty;
                        this.ActiveViewMode = viewMode;
                        break;
                }
            }
        }

        /// <summary>
        /// Custom repository command link clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void UsrCmdLnkClicked(object sender, EventArgs e)
        {
            CommandLink cmdLink = sender as CommandLink;
            if (cmdLink != null)
            {
                // The Tag is a string of two backslash-separated parts, a link type and a GUID
                // text. The Guid constructor throws when the second part is not a valid GUID.
                string[] parts = ((string)cmdLink.Tag).Split('\\');
                string linkType = parts[0];
                Guid userGuid = new Guid(parts[1]);

                if (linkType == RepositoryInfo.Custom)
                {
                    // Clicking the custom repository already shown does nothing. A different one
                    // first sets the GUID and then assigns Custom, which the setter accepts even
                    // while Custom is active.
                    if (userGuid != this.UserRepoGuid)
                    {
                        this.UserRepoGuid = userGuid;
                        this.ActiveViewMode = Repository.Custom;
                    }
                }
            }
        }

        /// <summary>
        /// Logs off clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void LogOffClicked(object sender, EventArgs e)
        {
            // Log off, reboot and shutdown go through Win32OperatingSystem.Shutdown with the
            // matching flag; lock, suspend and hibernate call the platform directly.
            Win32OperatingSystem.Shutdown(NativeMethods.Win32ShutdownFlags.LogOff);
        }

        /// <summary>
        /// Locks the clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void LockClicked(object sender, EventArgs e)
        {
            NativeMethods.LockWorkStation();
        }

        /// <summary>
        /// Suspends the clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void SuspendClicked(object sender, EventArgs e)
        {
            // Suspend and hibernate are requested without forcing and without disabling wake
            // events.
            Application.SetSuspendState(PowerState.Suspend, false, false);
        }

        /// <summary>
        /// Hibernates the clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void HibernateClicked(object sender, EventArgs e)
        {
            Application.SetSuspendState(PowerState.Hibernate, false, false);
        }

        /// <summary>
        /// Reboots the clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void RebootClicked(object sender, EventArgs e)
        {
            Win32OperatingSystem.Shutdown(NativeMethods.Win32ShutdownFlags.Reboot);
        }

        /// <summary>
        /// Shutdowns the clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void ShutdownClicked(object sender, EventArgs e)
        {
            Win32OperatingSystem.Shutdown(NativeMethods.Win32ShutdownFlags.Shutdown);
        }

        /// <summary>
        /// Informations the clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void InfoClicked(object sender, EventArgs e)
        {
            using (AboutForm aboutForm = new AboutForm())
            {
                // The about box is shown modally and disposed once it closes.
                this.ShowDialogModal(aboutForm);
            }
        }

        /// <summary>
        /// Helps the clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void HelpClicked(object sender, EventArgs e)
        {
            // The help form is non-modal and reused. An existing, undisposed one is shown and
            // activated, and after it has been closed and disposed a new one is created.
            if (this.HelpForm != null && !this.HelpForm.IsDisposed)
            {
                this.HelpForm.Show();
                this.HelpForm.Activate();
            }
            else
            {
                this.HelpForm = new HelpForm();
                this.HelpForm.Show();
            }
        }

        /// <summary>
        /// Histories the clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void HistoryClicked(object sender, EventArgs e)
        {
            EventHandler<RequestCloseEventArgs> requestCloseHandler = null;
            // The handler refers to itself, so CloseRequestCloseControl can unsubscribe exactly
            // this delegate before disposing the control.
            requestCloseHandler = (s, ea) =>
                {
                    RequestCloseControl requestCloseControl = ea.CloseControl;
                    if (requestCloseControl != null)
                    {
                        this.CloseRequestCloseControl(requestCloseControl, requestCloseHandler);
                    }
                };

            HistoryControl historyUc = new HistoryControl();
            historyUc.RequestClose += requestCloseHandler;
            // History is embedded over panel4 and covers the list column.
            this.ShowRequestCloseControl(historyUc, this.panel4);
        }

        /// <summary>
        /// Settingses the clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void SettingsClicked(object sender, EventArgs e)
        {
            EventHandler<RequestCloseEventArgs> requestCloseHandler = null;
            requestCloseHandler = (s, ea) =>
                {
                    SettingsControl closeControl = ea.CloseControl as SettingsControl;
                    if (closeControl != null)
                    {
                        // Only OK applies changes; any other result just closes the control.
                        if (ea.CloseResult == DialogResult.OK)
                        {
                            // The new configuration replaces the old one before Reinitialize,
                            // which saves it and then applies it. After a wipe the shared manager
                            // reads the wiped store again, so the old groups are not saved back.
                            if (closeControl.NewRepositoryManager != RepositoryManager.Instance)
                            {
                                RepositoryManager.Instance.LoadRepositories();
                            }

                            this.configuration = closeControl.NewConfigData;
                            this.Reinitialize();
                        }

                        // The control is closed and disposed whether or not the changes were
                        // applied.
                        this.CloseRequestCloseControl(closeControl, requestCloseHandler);
                    }
                };

            // The settings control starts from the current configuration and the shared repository
            // manager, and reports back through NewConfigData and NewRepositoryManager.
            SettingsControl settingsUc = new SettingsControl(this.configuration, RepositoryManager.Instance);
            settingsUc.RequestClose += requestCloseHandler;
            this.ShowRequestCloseControl(settingsUc, this.panel4);
        }

        /// <summary>
        /// Searches the clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void SearchClicked(object sender, EventArgs e)
        {
            EventHandler<RequestCloseEventArgs> requestCloseHandler = null;
            requestCloseHandler = (s, ea) =>
                {
                    RequestCloseControl requestCloseControl = ea.CloseControl;
                    if (requestCloseControl != null)
                    {
                        this.CloseRequestCloseControl(requestCloseControl, requestCloseHandler);
                    }
                };

            SearchControl searchUc = new SearchControl();
            searchUc.RequestClose += requestCloseHandler;
            // Unlike history and settings, the search control is placed on panel1, so it covers
            // both the command pane column and the list column.
            this.ShowRequestCloseControl(searchUc, this.panel1);
        }

        #region context menu events (file view columns)

        private void SetSortOrder(SortOrder sortOrder)
        {
            // Keeps three things in step: the menu check mark, the sorter attached to the list,
            // and the item order through Sort. Menus that are not a ContextMenuView, and sorters
            // that are not a ColumnSorterBase, are skipped.
            ContextMenuView viewMenu = this.ListView.ContextMenu as ContextMenuView;
            if (viewMenu != null)
            {
                viewMenu.SetSortOrderChecked(sortOrder);
            }

            ColumnSorterBase columnSorter = this.ListView.ListViewItemSorter as ColumnSorterBase;
            if (columnSorter != null)
            {
                columnSorter.OrderOfSort = sortOrder;
            }

            // after changed sort order, update
            this.ListView.Sort();
        }

        private void SortAscendingClicked(object sender, EventArgs e)
        {
            // The choice is stored on the active repository first, so the next rebuild of this
            // view applies it again through PrepareListViewContextMenu.
            this.ActiveRepository.SortOrder = SortOrder.Ascending;
            this.SetSortOrder(SortOrder.Ascending);
        }

        private void SortDescendingClicked(object sender, EventArgs e)
        {
            this.ActiveRepository.SortOrder = SortOrder.Descending;
            this.SetSortOrder(SortOrder.Descending);
        }

        private void SetSortColumn(int columnToSort)
        {
            // Column counterpart of SetSortOrder with the same checks. The three sort entries pass
            // the indices 0, 1 and 2.
            ContextMenuView viewMenu = this.ListView.ContextMenu as ContextMenuView;
            if (viewMenu != null)
            {
                viewMenu.SetColumnChecked(columnToSort);
            }

            ColumnSorterBase columnSorter = this.ListView.ListViewItemSorter as ColumnSorterBase;
            if (columnSorter != null)
            {
                columnSorter.ColumnToSort = columnToSort;
            }

            // after changed sort order, update
            this.ListView.Sort();
        }

        private void SortColumnOneClicked(object sender, EventArgs e)
        {
            this.ActiveRepository.SortColumn = 0;
            this.SetSortColumn(0);
        }

        private void SortColumnTwoClicked(object sender, EventArgs e)
        {
            this.ActiveRepository.SortColumn = 1;
            this.SetSortColumn(1);
        }

        private void SortColumnThreeClicked(object sender, EventArgs e)
        {
            this.ActiveRepository.SortColumn = 2;
            this.SetSortColumn(2);
        }

        private void SetView(View view)
        {
            // Acts only when the list's menu is a ContextMenuView. It saves the view on the
            // repository and rebuilds just the view part, which reads ActiveRepository.View.
            ContextMenuView viewMenu = this.ListView.ContextMenu as ContextMenuView;
            if (viewMenu != null)
            {
                viewMenu.SetViewChecked(view);
                this.ActiveRepository.View = view;
                this.PrepareUIForViewMode(new UIThreadTag(this.ActiveViewMode, UIPart.AllListViewView));
            }
        }

        private void ViewDetailClicked(object sender, EventArgs e)
        {
            this.SetView(View.Details);
        }

        private void ViewTileClicked(object sender, EventArgs e)
        {
            this.SetView(View.Tile);
        }

        #endregion
        #region context menu events (all repositories but Feeds and Notes

        /// <summary>
        /// Add menu item clicked - add new item.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void AddItemClicked(object sender, EventArgs e)
        {
            // The form collects name, path, arguments and the favorite flag, all empty at first.
            using (GroupItemForm groupItemForm = new GroupItemForm(Resources.addItem, true))
            {
                // group box inline set
                groupItemForm.ShowVerificationBox = true;
                groupItemForm.VerificationBoxText = Resources.isFavorite;
                groupItemForm.UpperLabelText = Resources.lbl_name;
                groupItemForm.LowerLabelText = Resources.lbl_path;
                groupItemForm.LowestLabelText = Resources.lbl_args;

                if (this.ShowDialogModal(groupItemForm) == DialogResult.OK)
                {
                    // Nothing is saved unless the path passes IsEnteredValueValidExeFile; the
                    // dialog has closed either way.
                    if (groupItemForm.IsEnteredValueValidExeFile)
                    {
                        // The new item gets a fresh GUID and, as its group, the value
                        // StdRepositoriesDictEG gives for the current built-in mode.
                        IRepositoryItem item = new RepositoryItem(groupItemForm.UpperText, Guid.NewGuid(), RepositoryInfo.StdRepositoriesDictEG[this.ActiveViewMode], new FileInfo(groupItemForm.LowerText), groupItemForm.LowestText, groupItemForm.VerificationBoxValue);
                        RepositoryManager.Instance.GetBaseRepository(this.ActiveViewMode).WriteRepositoryItem(item);
                        // After the write the list is reloaded for the same mode, so the new item
                        // appears.
                        this.PrepareUIForViewMode(new UIThreadTag(this.ActiveViewMode, UIPart.AllListViewComplete));
                    }
                }
            }
        }

        /// <summary>
        /// Edit menu item clicked - change item.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void EditItemClicked(object sender, EventArgs e)
        {
            // Only a single selection is edited; with none or several items selected nothing
            // happens.
            if (this.ListView.SelectedItems.Count == 1)
            {
                ListViewItemEx listItem = this.ListView.SelectedItems[0] as ListViewItemEx;
                if (listItem != null)
                {
                    IRepositoryItem item = listItem.Tag as IRepositoryItem;
                    if (item != null)
                    {
                        using (GroupItemForm groupItemForm = new GroupItemForm(Resources.editItem, true))
                        {
                            // group box inline set
                            groupItemForm.ShowVerificationBox = true;
                            groupItemForm.VerificationBoxText = Resources.isFavorite;
                            groupItemForm.UpperLabelText = Resources.lbl_name;
                            groupItemForm.LowerLabelText = Resources.lbl_path;
                            groupItemForm.LowestLabelText = Resources.lbl_args;
                            groupItemForm.UpperText = item.Text;
                            groupItemForm.LowerText = item.ItemLink.FullName;
                            groupItemForm.LowestText = item.ItemLinkArguments;
                            groupItemForm.VerificationBoxValue = item.IsFavorite;

                            if (this.ShowDialogModal(groupItemForm) == DialogResult.OK)
                            {
                                if (groupItemForm.IsEnteredValueValidExeFile)
                                {
                                    // The item in the list's Tag is changed in place and then
                                    // written back, so the Tag cast below refers to this same
                                    // edited object.
                                    item.Text = groupItemForm.UpperText;
                                    item.ItemLink = new FileInfo(groupItemForm.LowerText);
                                    item.ItemLinkArguments = groupItemForm.LowestText;
                                    item.IsFavorite = groupItemForm.VerificationBoxValue;

                                    RepositoryManager.Instance.GetBaseRepository(this.ActiveViewMode).WriteRepositoryItem((IRepositoryItem)listItem.Tag);
                                    this.PrepareUIForViewMode(new UIThreadTag(this.ActiveViewMode, UIPart.AllListViewComplete));
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Delete menu item clicked - remove item.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void RemoveItemClicked(object sender, EventArgs e)
        {
            if (this.ListView.SelectedItems.Count == 1)
            {
                ListViewItemEx listItem = this.ListView.SelectedItems[0] as ListViewItemEx;
                if (listItem != null)
                {
                    // Removal needs an explicit Yes in the task dialog; No or cancelling leaves
                    // the item in place.
                    using (TaskDialog dialog = new TaskDialog(true))
                    {
                        dialog.Icon = TaskDialogStandardIcon.Shield;
                        dialog.Caption = Resources.removeItem;
                        dialog.InstructionText = Resources.removeItemInstruction.FormatCC(this.ListView.SelectedItems[0].Text);
                        dialog.Text = Resources.removeItemContent.FormatCC(this.ListView.SelectedItems[0].Text);
                        dialog.FooterText = Resources.removeItemWarning;
                        dialog.FooterIcon = TaskDialogStandardIcon.Warning;
                        dialog.StandardButtons = TaskDialogStandardButtons.Yes | TaskDialogStandardButtons.No;
                        dialog.StartupLocation = TaskDialogStartupLocation.CenterOwner;
                        dialog.OwnerWindowHandle = this.Handle;
                        dialog.Cancelable = true;

                        if (this.ShowTaskDialogModal(dialog) == TaskDialogResult.Yes)
                        {
                            // The selected entry's Tag is the item deleted, and the list is
                            // reloaded afterwards.
                            RepositoryManager.Instance.GetBaseRepository(this.ActiveViewMode).DeleteRepositoryItem((IRepositoryItem)listItem.Tag);
                            this.PrepareUIForViewMode(new UIThreadTag(this.ActiveViewMode, UIPart.AllListViewComplete));
                        }
                    }
                }
            }
        }

        #endregion
        #region context menu events (custom repository)

        /// <summary>
        /// Counterpart of AddItemClicked for custom repositories: the item's group is UserRepoGuid,
        /// and it is written to the custom repository with that key.
        /// </summary>
        private void AddUsrItemClicked(object sender, EventArgs e)
        {
            using (GroupItemForm groupItemForm = new GroupItemForm(Resources.addItem, true))
            {
                // group box inline set
                groupItemForm.ShowVerificationBox = true;
                groupItemForm.VerificationBoxText = Resources.isFavorite;
                groupItemForm.UpperLabelText = Resources.lbl_name;
                groupItemForm.LowerLabelText = Resources.lbl_path;
                groupItemForm.LowestLabelText = Resources.lbl_args;

                if (this.ShowDialogModal(groupItemForm) == DialogResult.OK)
                {
                    if (groupItemForm.IsEnteredValueValidExeFile)
                    {
                        IRepositoryItem item = new RepositoryItem(groupItemForm.UpperText, Guid.NewGuid(), this.UserRepoGuid, new FileInfo(groupItemForm.LowerText), groupItemForm.LowestText, groupItemForm.VerificationBoxValue);
                        RepositoryManager.Instance.GetCustomRepository(this.UserRepoGuid).WriteRepositoryItem(item);
                        this.PrepareUIForViewMode(new UIThreadTag(this.ActiveViewMode, UIPart.AllListViewComplete));
                    }
                }
            }
        }

        /// <summary>
        /// Edits in place like EditItemClicked, but saves into the custom repository selected by
        /// UserRepoGuid.
        /// </summary>
        private void EditUsrItemClicked(object sender, EventArgs e)
        {
            if (this.ListView.SelectedItems.Count == 1)
            {
                ListViewItemEx listItem = this.ListView.SelectedItems[0] as ListViewItemEx;
                if (listItem != null)
                {
                    IRepositoryItem item = listItem.Tag as IRepositoryItem;
                    if (item != null)
                    {
                        using (GroupItemForm groupItemForm = new GroupItemForm(Resources.editItem, true))
                        {
                            // group box inline set
                            groupItemForm.ShowVerificationBox = true;
                            groupItemForm.VerificationBoxText = Resources.isFavorite;
                            groupItemForm.UpperLabelText = Resources.lbl_name;
                            groupItemForm.LowerLabelText = Resources.lbl_path;
                            groupItemForm.LowestLabelText = Resources.lbl_args;
                            groupItemForm.UpperText = item.Text;
                            groupItemForm.LowerText = item.ItemLink.FullName;
                            groupItemForm.LowestText = item.ItemLinkArguments;
                            groupItemForm.VerificationBoxValue = item.IsFavorite;

                            if (this.ShowDialogModal(groupItemForm) == DialogResult.OK)
                            {
                                if (groupItemForm.IsEnteredValueValidExeFile)
                                {
                                    item.Text = groupItemForm.UpperText;
                                    item.ItemLink = new FileInfo(groupItemForm.LowerText);
                                    item.ItemLinkArguments = groupItemForm.LowestText;
                                    item.IsFavorite = groupItemForm.VerificationBoxValue;

                                    RepositoryManager.Instance.GetCustomRepository(this.UserRepoGuid).WriteRepositoryItem(item);
                                    this.PrepareUIForViewMode(new UIThreadTag(this.ActiveViewMode, UIPart.AllListViewComplete));
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes from the custom repository selected by UserRepoGuid after a confirming Yes.
        /// </summary>
        private void RemoveUsrItemClicked(object sender, EventArgs e)
        {
            if (this.ListView.SelectedItems.Count == 1)
            {
                ListViewItemEx listItem = this.ListView.SelectedItems[0] as ListViewItemEx;
                if (listItem != null)
                {
                    using (TaskDialog dialog = new TaskDialog(true))
                    {
                        dialog.Icon = TaskDialogStandardIcon.Shield;
                        dialog.Caption = Resources.removeItem;
                        dialog.InstructionText = Resources.removeItemInstruction.FormatCC(this.ListView.SelectedItems[0].Text);
                        dialog.Text = Resources.removeItemContent.FormatCC(this.ListView.SelectedItems[0].Text);
                        dialog.FooterText = Resources.removeItemWarning;
                        dialog.FooterIcon = TaskDialogStandardIcon.Warning;
                        dialog.StandardButtons = TaskDialogStandardButtons.Yes | TaskDialogStandardButtons.No;
                        dialog.StartupLocation = TaskDialogStartupLocation.CenterOwner;
                        dialog.OwnerWindowHandle = this.Handle;
                        dialog.Cancelable = true;

                        if (this.ShowTaskDialogModal(dialog) == TaskDialogResult.Yes)
                        {
                            RepositoryManager.Instance.GetCustomRepository(this.UserRepoGuid).DeleteRepositoryItem((IRepositoryItem)listItem.Tag);
                            this.PrepareUIForViewMode(new UIThreadTag(this.ActiveViewMode, UIPart.AllListViewComplete));
                        }
                    }
                }
            }
        }

        #endregion
        #region context menu events (Feeds)

        /// <summary>
        /// A feed entry is just a name and a URI, and it is saved only if the entered text passes
        /// IsEnteredValueValidUri.
        /// </summary>
        private void AddFeedItemClicked(object sender, EventArgs e)
        {
            using (GroupItemForm groupItemForm = new GroupItemForm(Resources.addFeed, false))
            {
                // group box inline set
                groupItemForm.UpperLabelText = Resources.lbl_name;
                groupItemForm.LowerLabelText = Resources.lbl_url;

                if (this.ShowDialogModal(groupItemForm) == DialogResult.OK)
                {
                    if (groupItemForm.IsEnteredValueValidUri)
                    {
                        RepositoryItem item = new RepositoryItem(groupItemForm.UpperText, new Uri(groupItemForm.LowerText));

                        RepositoryManager.Instance.GetBaseRepository(Repository.Feeds).WriteRepositoryItem(item);
                        this.PrepareUIForViewMode(new UIThreadTag(this.ActiveViewMode, UIPart.AllListViewComplete));
                    }
                }
            }
        }

        private void EditFeedItemClicked(object sender, EventArgs e)
        {
            if (this.ListView.SelectedItems.Count == 1)
            {
                ListViewItemEx listItem = this.ListView.SelectedItems[0] as ListViewItemEx;
                if (listItem != null)
                {
                    // The provider's RepositoryItem sits in the group's Tag, set by
                    // FeedsWorkerDoWork, and its name is the group header. Editing therefore
                    // renames or re-targets the whole feed, not the single entry that was
                    // selected.
                    RepositoryItem item = listItem.Group.Tag as RepositoryItem;
                    if (item != null)
                    {
                        using (GroupItemForm groupItemForm = new GroupItemForm(Resources.editFeed, false))
                        {
                            // group box inline set
                            groupItemForm.UpperLabelText = Resources.lbl_name;
                            groupItemForm.LowerLabelText = Resources.lbl_url;
                            groupItemForm.UpperText = listItem.Group.Header;
                            groupItemForm.LowerText = item.ItemUri.ToString();

                            if (this.ShowDialogModal(groupItemForm) == DialogResult.OK)
                            {
                                if (groupItemForm.IsEnteredValueValidUri)
                                {
                                    item.Text = groupItemForm.UpperText;
                                    item.ItemUri = new Uri(groupItemForm.LowerText);

                                    RepositoryManager.Instance.GetBaseRepository(Repository.Feeds).WriteRepositoryItem(item);
                                    this.PrepareUIForViewMode(new UIThreadTag(this.ActiveViewMode, UIPart.AllListViewComplete));
                                }
                            }
                        }
                    }
                }
            }
        }

        private void RemoveFeedItemClicked(object sender, EventArgs e)
        {
            if (this.ListView.SelectedItems.Count == 1)
            {
                ListViewItemEx listItem = this.ListView.SelectedItems[0] as ListViewItemEx;
                if (listItem != null)
                {
                    // Removal deletes the whole provider stored on the group, and the dialog names
                    // the group header rather than the selected entry.
                    RepositoryItem item = listItem.Group.Tag as RepositoryItem;
                    if (item != null)
                    {
                        using (TaskDialog dialog = new TaskDialog(true))
                        {
                            dialog.Icon = TaskDialogStandardIcon.Shield;
                            dialog.Caption = Resources.removeFeed;
                            dialog.InstructionText = Resources.removeItemInstruction.FormatCC(this.ListView.SelectedItems[0].Group.Header);
                            dialog.Text = Resources.removeItemContent.FormatCC(this.ListView.SelectedItems[0].Group.Header);
                            dialog.FooterText = Resources.removeItemWarning;
                            dialog.FooterIcon = TaskDialogStandardIcon.Warning;
                            dialog.StandardButtons = TaskDialogStandardButtons.Yes | TaskDialogStandardButtons.No;
                            dialog.StartupLocation = TaskDialogStartupLocation.CenterOwner;
                            dialog.OwnerWindowHandle = this.Handle;
                            dialog.Cancelable = true;

                            if (this.ShowTaskDialogModal(dialog) == TaskDialogResult.Yes)
                            {
                                RepositoryManager.Instance.GetBaseRepository(Repository.Feeds).DeleteRepositoryItem(item);
                                this.PrepareUIForViewMode(new UIThreadTag(this.ActiveViewMode, UIPart.AllListViewComplete));
                            }
                        }
                    }
                }
            }
        }

        private void RefreshFeedsClicked(object sender, EventArgs e)
        {
            // The third UIThreadTag argument sets ForceReload, which reaches ReadFeedItems through
            // PrepareListView and the feed worker's argument. The other reload requests in this
            // form use the two-argument form.
            this.PrepareUIForViewMode(new UIThreadTag(this.ActiveViewMode, UIPart.AllListViewComplete, true));
        }

        #endregion
        #region context menu events (Notes)

        private void AddNoteItemClicked(object sender, EventArgs e)
        {
            // Notes are entered in an embedded NoteControl over panel4 rather than a modal dialog.
            // On OK a note is created with a fresh GUID and the current time for both timestamps,
            // and the list is reloaded.
            EventHandler<RequestCloseEventArgs> requestCloseHandler = null;
            requestCloseHandler = (s, ea) =>
                {
                    NoteControl closeControl = ea.CloseControl as NoteControl;
                    if (closeControl != null)
                    {
                        if (ea.CloseResult == DialogResult.OK)
                        {
                            RepositoryItemNotes item = new RepositoryItemNotes(closeControl.NoteName, Guid.NewGuid(), DateTime.Now, DateTime.Now, closeControl.NoteContent);

                            RepositoryManager.Instance.GetBaseRepository(Repository.Notes).WriteRepositoryItem(item);
                            this.PrepareUIForViewMode(new UIThreadTag(this.ActiveViewMode, UIPart.AllListViewComplete));
                        }

                        this.CloseRequestCloseControl(closeControl, requestCloseHandler);
                    }
                };

            NoteControl noteUc = new NoteControl(Resources.editNote);
            noteUc.RequestClose += requestCloseHandler;
            this.ShowRequestCloseControl(noteUc, this.panel4);
        }

        private void EditNoteItemClicked(object sender, EventArgs e)
        {
            if (this.ListView.SelectedItems.Count == 1)
            {
                ListViewItemEx listItem = this.ListView.SelectedItems[0] as ListViewItemEx;
                if (listItem != null)
                {
                    RepositoryItemNotes item = listItem.Tag as RepositoryItemNotes;
                    if (item != null)
                    {
                        // The handler captures the selected note, so the edit applies to that
                        // object even if the selection changes while the control is open. Only OK
                        // updates name, content and modified time.
                        EventHandler<RequestCloseEventArgs> requestCloseHandler = null;
                        requestCloseHandler = (s, ea) =>
                            {
                                NoteControl closeControl = ea.CloseControl as NoteControl;
                                if (closeControl != null)
                                {
                                    if (ea.CloseResult == DialogResult.OK)
                                    {
                                        item.Text = closeControl.NoteName;
                                        item.Content = closeControl.NoteContent;
                                        item.ModifiedTime = DateTime.Now;

                                        RepositoryManager.Instance.GetBaseRepository(Repository.Notes).WriteRepositoryItem(item);
                                        this.PrepareUIForViewMode(new UIThreadTag(this.ActiveViewMode, UIPart.AllListViewComplete));
                                    }

                                    this.CloseRequestCloseControl(closeControl, requestCloseHandler);
                                }
                            };

                        // The control is prefilled with the note's current name and content.
                        NoteControl noteUc = new NoteControl(Resources.editNote)
                                                 {
                                                     NoteName = item.Text,
                                                     NoteContent = item.Content
                                                 };

                        noteUc.RequestClose += requestCloseHandler;
                        this.ShowRequestCloseControl(noteUc, this.panel4);
                    }
                }
            }
        }

        private void RemoveNoteItemClicked(object sender, EventArgs e)
        {
            if (this.ListView.SelectedItems.Count == 1)
            {
                ListViewItemEx listItem = this.ListView.SelectedItems[0] as ListViewItemEx;
                if (listItem != null)
                {
                    // Confirmation works as for other items, with the note-specific caption.
                    using (TaskDialog dialog = new TaskDialog(true))
                    {
                        dialog.Icon = TaskDialogStandardIcon.Shield;
                        dialog.Caption = Resources.removeNote;
                        dialog.InstructionText = Resources.removeItemInstruction.FormatCC(this.ListView.SelectedItems[0].Text);
                        dialog.Text = Resources.removeItemContent.FormatCC(this.ListView.SelectedItems[0].Text);
                        dialog.FooterText = Resources.removeItemWarning;
                        dialog.FooterIcon = TaskDialogStandardIcon.Warning;
                        dialog.StandardButtons = TaskDialogStandardButtons.Yes | TaskDialogStandardButtons.No;
                        dialog.StartupLocation = TaskDialogStartupLocation.CenterOwner;
                        dialog.OwnerWindowHandle = this.Handle;
                        dialog.Cancelable = true;

                        if (this.ShowTaskDialogModal(dialog) == TaskDialogResult.Yes)
                        {
                            RepositoryManager.Instance.GetBaseRepository(Repository.Notes).DeleteRepositoryItem((IRepositoryItem)listItem.Tag);
                            this.PrepareUIForViewMode(new UIThreadTag(this.ActiveViewMode, UIPart.AllListViewComplete));
                        }
                    }
                }
            }
        }

        #endregion
        #region list view events

        /// <summary>
        /// Lists the view item check.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ItemCheckEventArgs" /> instance containing the event data.</param>
        private void ListViewItemCheck(object sender, ItemCheckEventArgs e)
        {
            // avoid any checked item
            e.NewValue = e.CurrentValue;
        }

        /// <summary>
        /// Listviews the key up.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="KeyEventArgs" /> instance containing the event data.</param>
        private void ListViewKeyUp(object sender, KeyEventArgs e)
        {
            // start with enter key
            if (e.KeyCode == Keys.Return && e.Modifiers == Keys.None)
            {
                // Enter with no modifier launches the single selected item through ExecuteItem.
                if (this.ListView.SelectedItems.Count == 1)
                {
                    ListViewItemEx listItem = this.ListView.SelectedItems[0] as ListViewItemEx;
                    if (listItem != null)
                    {
                        this.ExecuteItem(listItem);

                        e.Handled = true;
                        return;
                    }
                }
            }
            else if (e.KeyCode == Keys.Return && e.Modifiers == Keys.Alt)
            {
                // Alt+Enter opens the shell properties of the item's linked file, and only when
                // the item has an ItemLink.
                if (this.ListView.SelectedItems.Count == 1)
                {
                    ListViewItemEx listItem = this.ListView.SelectedItems[0] as ListViewItemEx;
                    if (listItem != null)
                    {
                        IRepositoryItem item = listItem.Tag as IRepositoryItem;
                        if (item != null)
                        {
                            if (item.ItemLink != null)
                            {
                                // show properties dialog with ALT+Enter key
                                ShellObjectHelper.ShowFileProperties(item.ItemLink.FullName);

                                e.Handled = true;
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Listviews the mouse double click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MouseEventArgs" /> instance containing the event data.</param>
        private void ListViewMouseDoubleClick(object sender, MouseEventArgs e)
        {
            // handle one mouse double click only
            ListViewItemEx listItem = this.ListView.GetItemAt(e.X, e.Y) as ListViewItemEx;
            // GetItemAt hit-tests the pointer position, so a double click on empty space does
            // nothing.
            if (listItem != null)
            {
                this.ExecuteItem(listItem);
            }
        }

        /// <summary>
        /// Menueitems the clicked.
        /// </summary>
        /// <param name="item">The item.</param>
        private void ExecuteItem(ListViewItemEx item)
        {
            try
            {
                // One Process object is prepared with empty credentials and no profile loading.
                // Each mode then sets its own file name and arguments before Start.
                Process myProc = new Process();
                myProc.StartInfo.Domain = string.Empty;
                myProc.StartInfo.UserName = string.Empty;
                myProc.StartInfo.Password = null;
                myProc.StartInfo.LoadUserProfile = false;
                // SynchronizingObject makes an Exited event of the process run on the form's
                // thread.
                myProc.SynchronizingObject = this;

                switch (this.ActiveViewMode)
                {
                    case Repository.Devices:
                        IRepositoryItem drItem = item.Tag as IRepositoryItem;
                        if (drItem != null)
                        {
                            // Devices open in Explorer from the SystemRoot folder, with /e,
                            // followed by the device path as the argument.
                            myProc.StartInfo.FileName = Environment.GetEnvironmentVariable("SystemRoot") + "\\" + "explorer.exe";
                            myProc.StartInfo.Arguments = "/e," + drItem.ItemLink.FullName;
                            myProc.Start();
                        }

                        break;

                    case Repository.Feeds:
                        IRepositoryItem feedItem = item.Tag as IRepositoryItem;
                        if (feedItem != null)
                        {
                            // Only absolute http or https links are launched; a feed's other links
                            // could start local programs.
                            if (feedItem.ItemUri != null && feedItem.ItemUri.IsAbsoluteUri &&
                                (feedItem.ItemUri.Scheme == Uri.UriSchemeHttp || feedItem.ItemUri.Scheme == Uri.UriSchemeHttps))
                            {
                                myProc.StartInfo.FileName = feedItem.ItemUri.ToString();
                                myProc.Start();
                            }
                        }

                        break;

                    case Repository.Notes:
                        // Notes are not launched; running one opens the note editor on the current
                        // selection.
                        this.EditNoteItemClicked(null, null);
                        break;

                    default:
                        IRepositoryItem defItem = item.Tag as IRepositoryItem;
                        if (defItem != null)
                        {
                            // Everything else starts the linked file with its stored arguments.
                            myProc.StartInfo.FileName = defItem.ItemLink.FullName;
                            myProc.StartInfo.Arguments = defItem.ItemLinkArguments;
                            myProc.Start();
                        }

                        break;
                }
            }
            catch (Win32Exception ex)
            {
                // Only a Win32Exception is handled here. The dialog is skipped for native error
                // code 1223 and shown for any other code.
                if (ex.NativeErrorCode != 1223) // error_cancelled on tooltip by admin check in explorer
                {
                    using (TaskDialog dialog = new TaskDialog(true))
                    {
                        dialog.Icon = TaskDialogStandardIcon.Error;
                        dialog.Caption = Resources.procStartErrorMessageCaption;
                        dialog.InstructionText = Resources.procStartErrorMessageInstruction.FormatCC(item.Text);

                        switch (this.ActiveViewMode)
                        {
                            case Repository.Feeds:
                                // For feeds the message names the provider from the group header,
                                // otherwise the linked file path.
                                dialog.Text = Resources.procStartErrorMessageText.FormatCC(item.Group.Header);
                                break;

                            default:
                                IRepositoryItem defItem = item.Tag as IRepositoryItem;
                                if (defItem != null)
                                {
                                    dialog.Text = Resources.procStartErrorMessageText.FormatCC(defItem.ItemLink.FullName);
                                }

                                break;
                        }

                        dialog.FooterText = Resources.procStartErrorMessageFooter;
                        dialog.FooterIcon = TaskDialogStandardIcon.Error;
                        dialog.StandardButtons = TaskDialogStandardButtons.Ok;
                        dialog.StartupLocation = TaskDialogStartupLocation.CenterOwner;
                        dialog.OwnerWindowHandle = this.Handle;
                        dialog.Cancelable = true;

                        this.ShowTaskDialogModal(dialog);
                    }
                }
            }
        }

        /// <summary>
        /// Listviews the drag enter.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DragEventArgs" /> instance containing the event data.</param>
        private void ListViewDragEnter(object sender, DragEventArgs e)
        {
            // The listed built-in views accept no drops and leave the effect unchanged. Every
            // other mode, custom repositories included, accepts exactly one .exe or .lnk file as a
            // link.
            switch (this.ActiveViewMode)
            {
                case Repository.Favorites:
                case Repository.Devices:
                case Repository.SpecialFolders:
                case Repository.WinTools:
                case Repository.Feeds:
                case Repository.Notes:
                    break;

                default:

                    // determine, if data is in file drop format
                    if (e.Data.GetDataPresent(DataFormats.FileDrop))
                    {
                        string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);

                        // we have only one item dragged
                        if (files.Length == 1)
                        {
                            string fileExt = Path.GetExtension(files[0]);

                            if (string.Compare(fileExt, ".exe", StringComparison.OrdinalIgnoreCase) == 0 ||
                                string.Compare(fileExt, ".lnk", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                // Example: dropping tool.EXE matches, because the comparison
                                // ignores case; two files or a .txt file set the effect to None.
                                e.Effect = DragDropEffects.Link;

                                return;
                            }
                        }

                        e.Effect = DragDropEffects.None;
                    }

                    break;
            }
        }

        /// <summary>
        /// Listviews the drag drop.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DragEventArgs" /> instance containing the event data.</param>
        private void ListViewDragDrop(object sender, DragEventArgs e)
        {
            switch (this.ActiveViewMode)
            {
                case Repository.Favorites:
                case Repository.Devices:
                case Repository.SpecialFolders:
                case Repository.WinTools:
                case Repository.Feeds:
                case Repository.Notes:
                    break;

                default:

                    // determine, if data is in file drop format
                    if (e.Data.GetDataPresent(DataFormats.FileDrop))
                    {
                        // The window is brought to the foreground before the add dialog opens.
                        this.SetToForeground();

                        // read out single file
                        string itemName = string.Empty;
                        string itemPath = string.Empty;

                        string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);

                        // A .exe takes its file name without extension as the item name, and a
                        // .lnk is resolved to its name and target. Any other case leaves both
                        // fields empty, and the dialog still opens.
                        if (files.Length == 1)
                        {
                            string fileExt = Path.GetExtension(files[0]);

                            if (string.Compare(fileExt, ".exe", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                itemName = Path.GetFileNameWithoutExtension(files[0]);
                                itemPath = files[0];
                            }
                            else if (string.Compare(fileExt, ".lnk", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                itemName = ShellObjectHelper.GetNameFromLnk(files[0]);
                                itemPath = ShellObjectHelper.GetTargetLocationFromLnk(files[0]);
                            }
                        }

                        // add with dialog
                        using (GroupItemForm groupItemForm = new GroupItemForm(Resources.addItem, true))
                        {
                            // group box inline set
                            groupItemForm.ShowVerificationBox = true;
                            groupItemForm.VerificationBoxText = Resources.isFavorite;
                            groupItemForm.UpperLabelText = Resources.lbl_name;
                            groupItemForm.LowerLabelText = Resources.lbl_path;
                            groupItemForm.LowestLabelText = Resources.lbl_args;
                            groupItemForm.UpperText = itemName;
                            groupItemForm.LowerText = itemPath;
                            groupItemForm.LowestText = string.Empty;
                            groupItemForm.VerificationBoxValue = false;

                            if (this.ShowDialogModal(groupItemForm) == DialogResult.OK)
                            {
                                if (groupItemForm.IsEnteredValueValidExeFile)
                                {
                                    // write item
                                    if (this.ActiveViewMode == Repository.Custom)
                                    {
                                        // Custom items are grouped under UserRepoGuid, built-in
                                        // ones under the value StdRepositoriesDictEG gives for the
                                        // mode; both are written to ActiveRepository.
                                        IRepositoryItem item = new RepositoryItem(groupItemForm.UpperText, Guid.NewGuid(), this.UserRepoGuid, new FileInfo(groupItemForm.LowerText), groupItemForm.LowestText, groupItemForm.VerificationBoxValue);
                                        this.ActiveRepository.WriteRepositoryItem(item);
                                    }
                                    else
                                    {
                                        IRepositoryItem item = new RepositoryItem(groupItemForm.UpperText, Guid.NewGuid(), RepositoryInfo.StdRepositoriesDictEG[this.ActiveViewMode], new FileInfo(groupItemForm.LowerText), groupItemForm.LowestText, groupItemForm.VerificationBoxValue);
                                        this.ActiveRepository.WriteRepositoryItem(item);
                                    }

                                    this.PrepareUIForViewMode(new UIThreadTag(this.ActiveViewMode, UIPart.AllListViewComplete));
                                }
                            }
                        }
                    }

                    break;
            }
        }

        #endregion
        #region search box events

        /// <summary>
        /// Searches the box text changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void SearchBoxTextChanged(object sender, EventArgs e)
        {
            // some preparation, if not done yet
            if (this.UnfilteredItems == null)
            {
                // total count check
                int unfilteredIndex = 0;
                // The first change after a reset copies the shown items into an array sized to the
                // current item count. Later changes reuse it until PrepareSearchBox or a cleared
                // search releases it. The handler then sets the filter flag from the text length
                // and reloads the list, which enters the filtering path of PrepareListView.
                this.UnfilteredItems = new ListViewItemEx[this.ListView.Items.Count];

                // cache all items to process one decision
                for (int i = 0; i < this.ListView.Groups.Count; i++)
                {
                    ListViewGroup listViewGroup = this.ListView.Groups[i];

                    // Items are copied group by group, in group order, and only from groups with
                    // at least one item in the list, so the snapshot follows group order rather
                    // than list order.
                    bool groupHasListedItems = listViewGroup.Items.Cast<ListViewItemEx>().Any(itm => this.ListView.Items.Contains(itm));
                    if (groupHasListedItems)
                    {
                        foreach (ListViewItemEx listItem in from ListViewItemEx itm in this.ListView.Items where itm.Group == listViewGroup select itm)
                        {
                            this.unfilteredItems[unfilteredIndex++] = listItem;
                        }
                    }
                }
            }

            // check text length, if zero than take back all items
            this.IsActiveViewModeFiltered = this.SearchBox.Text.Length != 0;

            // change UI to display search results
            this.PrepareUIForViewMode(new UIThreadTag(this.ActiveViewMode, UIPart.AllListViewComplete));
        }

        #endregion
        #endregion
    }
}
