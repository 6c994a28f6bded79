/*
 * Runs the launcher's main window. A left command pane lists the visible base and custom
 * repositories, and a right search list view shows the items of the one that is selected. Setting
 * ActiveViewMode starts PrepareUIForViewMode, whose background worker invokes each UIPart named in
 * a UIThreadTag back onto the UI thread in a fixed order. The add, edit and remove handlers write
 * through the shared repository manager and then request that preparation again. Search text
 * filters a cloned snapshot held in UnfilteredItems. OnLoad runs Initialize, and OnClosing runs
 * Uninitialize, which saves repositories and configuration.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Diagnostics;
using System.Globalization;
using System.Security.Principal;
using System.Threading;
using System.IO;
using System.Timers;
using Microsoft.WindowsAPICodePack.Dialogs;
using Microsoft.VisualBasic;
using StartComp.Controls;
using StartComp.Data;
using StartComp.Data.Base;
using StartComp.Data.Interfaces;
using StartComp.Exceptions;
using StartComp.Data.Repositories;
using StartComp.Data.RepositoryItems;
using StartComp.Tools;
using StartComp.Properties;
using StartComp.UserControls;
using StartComp.UserControls.Base;
using StartComp.UserInterface;

namespace StartComp.Forms {
	/// <summary>
	/// Hotkeys, the system menu, DWM composition, device and work-area changes reach this form
	/// through FormEx overrides and events. The form reacts to them by showing, hiding or
	/// refreshing itself.
	/// </summary>
	public sealed class SCMainForm : FormEx {
		/// <summary>
		/// OnInitSystemMenu inserts every custom system-menu entry before the close command, so
		/// ScClose serves as the insertion anchor. The MenuId constants map the base class ids to
		/// the entries it raises as OnInfo, OnHelp, OnHistory, OnSettings and OnSearch.
		/// </summary>
		const uint ScClose                        = NativeMethods.WM_SysCommand.SC_CLOSE;
		const uint MenuIdInfo                     = InfoId;
		const uint MenuIdHelp                     = HelpId;
		const uint MenuIdHistory                  = HistoryId;
		const uint MenuIdSettings                 = SettingsId;
		const uint MenuIdSearch                   = SearchId;
		/// <summary>
		/// SCMainFormKeyUp sends this message to the form's own handle after every key-up it
		/// processes while the system menu is accessible.
		/// </summary>
		const int WmChangeUiState                 = 0x0127;

		/// <summary>
		/// Unknown means no view is prepared. It is the value at load and again after Uninitialize.
		/// Custom is meaningful only together with userRepoGuid.
		/// </summary>
		Repository activeViewMode                 = Repository.Unknown;
		/// <summary>
		/// Identifies the custom repository shown when the mode is Custom. Handlers reset it to
		/// Guid.Empty before they switch to a base repository.
		/// </summary>
		Guid userRepoGuid                         = Guid.Empty;
		/// <summary>
		/// Non-modal help window. HelpClicked reuses it until it is disposed and then replaces it.
		/// </summary>
		HelpForm helpForm                         = null;
		NotifyIcon notifyIcon                     = null;
		ImageList allListViewImages               = null;
		CommandPane commandPane                   = null;
		SearchListView searchListView             = null;
		/// <summary>
		/// One menu per kind of view. PrepareLVContextMenu assigns the matching menu to the list
		/// view on each view change.
		/// </summary>
		ContextMenuView viewContextMenu           = null;
		ContextMenuStd stdContextMenu             = null;
		ContextMenuStd usrContextMenu             = null;
		ContextMenuDevices devicesContextMenu     = null;
		ContextMenuFeed feedContextMenu           = null;
		ContextMenuNote noteContextMenu           = null;
		ContextMenuComputer contextMenuComputer   = null;
		/// <summary>
		/// One sorter per column layout. PrepareListView resets all four on a full reload and
		/// installs the one that fits the mode.
		/// </summary>
		ColumnSorterStd columnSorterStd           = new ColumnSorterStd();
		ColumnSorterDevices columnSorterDevices   = new ColumnSorterDevices();
		ColumnSorterNotes columnSorterNotes       = new ColumnSorterNotes();
		ColumnSorterNumeral columnSorterNumeral   = new ColumnSorterNumeral();
		/// <summary>
		/// CreateControls must run only once. Initialize runs again after Reinitialize, and this
		/// flag keeps it from building a second set of controls.
		/// </summary>
		bool mustCreateControls                   = true;
		/// <summary>
		/// Set when the mode becomes Unknown. The next real mode change then rebuilds the command
		/// pane as well, by using UIPart.All instead of the list-only parts.
		/// </summary>
		bool mustCreateCmdLnkPanel                = true;
		/// <summary>
		/// True while the search box holds text. PrepareListView then rebuilds the list from
		/// matches instead of reloading the repository.
		/// </summary>
		bool isActiveViewModeFiltered             = false;
		/// <summary>
		/// True while ShowDialogModal or ShowTaskDialogModal is blocking. ShowHideForm ignores
		/// hotkey, tray and close requests in the meantime.
		/// </summary>
		bool isDialogActive                       = false;
		/// <summary>
		/// Raised when a preparation worker starts its work and cleared in its completion handler.
		/// </summary>
		bool isUIThreadingActive                  = false;
		/// <summary>
		/// Clones of every grouped list item, taken on the first search keystroke. They stay
		/// untouched while filtering and are cleared when the search ends or is reset.
		/// </summary>
		ListViewItemEx[] unfilteredItems          = null;
		/// <summary>
		/// Created in Initialize and set to null in Uninitialize. Accepting the settings control
		/// replaces it just before Reinitialize.
		/// </summary>
		IRepositoryManager repositoryManager      = null;
		SCConfiguration configuration             = null;

		/// <summary>
		/// Stays null until CreateControls, which creates it to own the notify icon. Dispose
		/// therefore checks it before disposing it.
		/// </summary>
		IContainer components                     = null;
		TableLayoutPanel tableLayoutPanel1;
		Panel panel1;
		TableLayoutPanel tableLayoutPanel2;
		Panel panel2;
		Panel panel4;
		Panel panel3;

		/// <summary>
		/// Builds only the static panel layout. Repositories, configuration and the runtime
		/// controls are created later, in OnLoad through Initialize.
		/// </summary>
		public SCMainForm() {
			InitializeComponent();
		}

		bool IsActiveViewModeFiltered {
			get { return isActiveViewModeFiltered; }
			set { isActiveViewModeFiltered = value; }
		}

		ListViewItemEx[] UnfilteredItems {
			get { return unfilteredItems; }
			set { unfilteredItems = value; }
		}

		HelpForm HelpForm {
			get { return helpForm; }
			set { helpForm = value; }
		}

		/// <summary>
		/// Custom passes the equality check even when unchanged, because switching between two
		/// custom repositories keeps the same enum value and only UserRepoGuid differs. If
		/// PrepareUIForViewMode returns false, the previous mode is put back.
		/// </summary>
		Repository ActiveViewMode {
			get { return activeViewMode; }
			set {
				if(activeViewMode != value || activeViewMode == Repository.Custom) {
					Repository previousViewMode = activeViewMode;
					activeViewMode = value;

					if(!this.PrepareUIForViewMode(value)) {
						activeViewMode = previousViewMode;
					}
				}
			}
		}

		Guid UserRepoGuid {
			get { return userRepoGuid; }
			set { userRepoGuid = value; }
		}

		/// <summary>
		/// Resolves the repository behind the current view. For Custom it is looked up by
		/// UserRepoGuid, so that guid must be set before the mode is.
		/// </summary>
		IRepository ActiveRepository {
			get {
				if(ActiveViewMode == Repository.Custom)
					return repositoryManager.GetCustomRepository(this.UserRepoGuid);
				return repositoryManager.GetBaseRepository(ActiveViewMode);
			}
		}

		/// <summary>
		/// Both accessors forward to searchListView and so work only after CreateControls has run.
		/// </summary>
		ListViewEx ListView {
			get { return searchListView.ListView; }
		}

		SearchBox SearchBox {
			get { return searchListView.SearchBox; }
		}

		bool MustCreateControls {
			get { return mustCreateControls; }
			set { mustCreateControls = value; }
		}

		bool MustCreateCmdLnkPanel {
			get { return mustCreateCmdLnkPanel; }
			set { mustCreateCmdLnkPanel = value; }
		}

		bool IsDialogActive {
			get { return isDialogActive; }
			set { isDialogActive = value; }
		}

		bool IsUIThreadingActive {
			get { return isUIThreadingActive; }
			set { isUIThreadingActive = value; }
		}

		protected override CreateParams CreateParams {
			get {
				return base.CreateParams;
			}
		}

		/// <summary>
		/// components is still null if the form is disposed before OnLoad, so the null check keeps
		/// Dispose from failing then.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing && this.components != null) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The outer table has a content row that fills the form and an 18-pixel bottom row.
		/// DrawGlassAreas turns that bottom row into glass, and the F6 key handler reads its
		/// height. The inner table holds the 200-pixel command pane host, a 1-pixel divider and the
		/// list host. The form is a top-most tool window with a manual start position, so
		/// SetLocation alone decides where it appears. KeyPreview lets SCMainFormKeyUp see keys
		/// before the focused child control does.
		/// </summary>
		void InitializeComponent() {
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.tableLayoutPanel1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.SuspendLayout();

			this.tableLayoutPanel1.BackColor = System.Drawing.Color.Black;
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(634, 456);
			this.tableLayoutPanel1.TabIndex = 0;
			this.tableLayoutPanel1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.TableLayoutPanel1MouseDoubleClick);
			this.tableLayoutPanel1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TableLayoutPanel1MouseUp);

			this.panel1.Controls.Add(this.tableLayoutPanel2);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Margin = new System.Windows.Forms.Padding(0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(634, 438);
			this.panel1.TabIndex = 1;

			this.tableLayoutPanel2.BackColor = System.Drawing.Color.Black;
			this.tableLayoutPanel2.ColumnCount = 3;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel2.Controls.Add(this.panel2, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.panel4, 2, 0);
			this.tableLayoutPanel2.Controls.Add(this.panel3, 1, 0);
			this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 1;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel2.Size = new System.Drawing.Size(634, 438);
			this.tableLayoutPanel2.TabIndex = 0;

			this.panel2.BackColor = System.Drawing.Color.FromArgb(185, 215, 252);
			this.panel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Margin = new System.Windows.Forms.Padding(0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(200, 438);
			this.panel2.TabIndex = 0;

			this.panel4.BackColor = System.Drawing.Color.White;
			this.panel4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel4.Location = new System.Drawing.Point(201, 0);
			this.panel4.Margin = new System.Windows.Forms.Padding(0);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(433, 438);
			this.panel4.TabIndex = 0;

			this.panel3.BackColor = System.Drawing.Color.White;
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(200, 0);
			this.panel3.Margin = new System.Windows.Forms.Padding(0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(1, 438);
			this.panel3.TabIndex = 1;

			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(634, 456);
			this.Controls.Add(this.tableLayoutPanel1);
			this.DoubleBuffered = true;
			this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(640, 480);
			this.Name = "SCMainForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.TopMost = true;
			this.Activated += new System.EventHandler(this.SCMainFormActivated);
			this.Deactivate += new System.EventHandler(this.SCMainFormDeactivate);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SCMainFormKeyUp);

			this.tableLayoutPanel1.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.tableLayoutPanel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Creates the runtime controls inside a layout suspension. Building them all before any
		/// layout pass lets the command pane and the list view dock at once in their final panels.
		/// </summary>
		void CreateControls() {
			this.SuspendLayout();

			this.HelpForm = new HelpForm();

			this.components = new System.ComponentModel.Container();
			this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.allListViewImages = new System.Windows.Forms.ImageList();
			this.commandPane = new StartComp.Controls.CommandPane();
			this.commandPane.SuspendLayout();
			this.searchListView = new StartComp.Controls.SearchListView();
			this.searchListView.SuspendLayout();

			// searchListView has to exist before these lines, because each menu is built around
			// this.ListView, which reads searchListView.ListView.
			this.viewContextMenu = new ContextMenuView(this.ListView);
			this.stdContextMenu = new ContextMenuStd(this.ListView, this.AddItemClicked, this.EditItemClicked, this.RemoveItemClicked);
			this.usrContextMenu = new ContextMenuStd(this.ListView, this.AddUsrItemClicked, this.EditUsrItemClicked, this.RemoveUsrItemClicked);
			this.devicesContextMenu = new ContextMenuDevices(this.ListView);
			this.feedContextMenu = new ContextMenuFeed(this.ListView, this.AddFeedItemClicked, this.EditFeedItemClicked, this.RemoveFeedItemClicked, this.RefreshFeedsClicked);
			this.noteContextMenu = new ContextMenuNote(this.ListView, this.AddNoteItemClicked, this.EditNoteItemClicked, this.RemoveNoteItemClicked);
			this.contextMenuComputer = new ContextMenuComputer(this.LogOffClicked, this.LockClicked, this.SuspendClicked, this.HibernateClicked, this.RebootClicked, this.ShutdownClicked);

			// The null handlers leave out the second and third sort columns. Only the devices and
			// notes menus offer three sort columns.
			this.viewContextMenu.AddViewAndSortMenuItems(this.SortAscendingClicked, this.SortDescendingClicked, this.SortColumnOneClicked, null, null, this.ViewDetailClicked, this.ViewTileClicked);
			this.stdContextMenu.AddViewAndSortMenuItems(this.SortAscendingClicked, this.SortDescendingClicked, this.SortColumnOneClicked, null, null, this.ViewDetailClicked, this.ViewTileClicked);
			this.usrContextMenu.AddViewAndSortMenuItems(this.SortAscendingClicked, this.SortDescendingClicked, this.SortColumnOneClicked, null, null, this.ViewDetailClicked, this.ViewTileClicked);
			this.devicesContextMenu.AddViewAndSortMenuItems(this.SortAscendingClicked, this.SortDescendingClicked, this.SortColumnOneClicked, this.SortColumnTwoClicked, this.SortColumnThreeClicked, this.ViewDetailClicked, this.ViewTileClicked);
			this.feedContextMenu.AddViewAndSortMenuItems(this.SortAscendingClicked, this.SortDescendingClicked, this.SortColumnOneClicked, null, null, this.ViewDetailClicked, this.ViewTileClicked);
			this.noteContextMenu.AddViewAndSortMenuItems(this.SortAscendingClicked, this.SortDescendingClicked, this.SortColumnOneClicked, this.SortColumnTwoClicked, this.SortColumnThreeClicked, this.ViewDetailClicked, this.ViewTileClicked);

			// The tray icon stays visible for the life of the form. NotifyIconClicked toggles the
			// window on a left click and closes it on a right click.
			this.notifyIcon.Icon = Resources.app;
			this.notifyIcon.Text = Resources.appText;
			this.notifyIcon.Visible = true;
			this.notifyIcon.MouseClick += this.NotifyIconClicked;

			// The list view uses one 32x32, 32-bit image list for both its small and large images.
			// PrepareListViewImageList refills it on every view change.
			this.allListViewImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.allListViewImages.ImageSize = new System.Drawing.Size(32, 32);
			this.allListViewImages.TransparentColor = System.Drawing.Color.Transparent;

			this.commandPane.AutoScroll = true;
			this.commandPane.AutoScrollMargin = new System.Drawing.Size(0, 2);
			this.commandPane.BackColor = System.Drawing.Color.Transparent;
			this.commandPane.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.commandPane.Dock = System.Windows.Forms.DockStyle.Fill;
			this.commandPane.Location = new System.Drawing.Point(0, 0);
			this.commandPane.Name = "commandPane";
			this.commandPane.Padding = new System.Windows.Forms.Padding(0);
			this.commandPane.Size = new System.Drawing.Size(200, 438);

			this.searchListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.searchListView.Location = new System.Drawing.Point(0, 0);
			this.searchListView.Name = "searchListView";
			this.searchListView.Padding = new System.Windows.Forms.Padding(0);
			this.searchListView.Size = new System.Drawing.Size(433, 438);
			this.searchListView.SearchBoxTextChanged += this.SearchBoxTextChanged;

			// The command pane fills the left panel and the search list view fills the right one.
			this.panel2.Controls.Add(this.commandPane);
			this.panel4.Controls.Add(this.searchListView);

			this.searchListView.ResumeLayout(false);
			this.searchListView.PerformLayout();
			this.commandPane.ResumeLayout(false);
			this.commandPane.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Only toggles visibility when doNotHide is false, and every caller in this class passes
		/// false. While a modal dialog is up, the call does nothing, so the dialog's owner cannot
		/// fade away under it.
		/// </summary>
		public void ShowHideForm(bool doNotHide) {
			if(this.IsDialogActive) {
				return;
			}

			if(this.Visible && !doNotHide) {
				WindowAnimation.FadeFormOut(this);
				// The form is hidden at this point. A full collection, a wait for finalizers and a
				// second collection reclaim the objects released by those finalizers while nothing
				// is on screen.
				GC.Collect();
				GC.WaitForPendingFinalizers();
				GC.Collect();
				return;
			}

			// Recomputes size and position on every show, so changed configuration or a changed
			// work area applies before the fade-in.
			this.SetLocation();
			WindowAnimation.FadeFormIn(this);
			this.SetToForeground();
		}

		/// <summary>
		/// Removes the standard sizing and moving entries and then inserts items before the close
		/// command. Each insert lands directly above Close, so the final order from the top is
		/// Search, separator, Settings, History, Help, Info, separator, Close. If the base
		/// initialisation fails, the menu is left unchanged and false is returned.
		/// </summary>
		protected override bool OnInitSystemMenu() {
			if(base.OnInitSystemMenu()) {
				this.FormSystemMenu.RemoveRestore();
				this.FormSystemMenu.RemoveMove();
				this.FormSystemMenu.RemoveSize();
				this.FormSystemMenu.RemoveMinimize();
				this.FormSystemMenu.RemoveMaximize();
				this.FormSystemMenu.RemoveMenu(0u, false);
				this.FormSystemMenu.InsertMenu(ScClose, MenuIdSearch, Resources.search, true);
				this.FormSystemMenu.InsertSeparator(ScClose, true);
				this.FormSystemMenu.InsertMenu(ScClose, MenuIdSettings, Resources.settings, true);
				this.FormSystemMenu.InsertMenu(ScClose, MenuIdHistory, Resources.history, true);
				this.FormSystemMenu.InsertMenu(ScClose, MenuIdHelp, Resources.help, true);
				this.FormSystemMenu.InsertMenu(ScClose, MenuIdInfo, Resources.info, true);
				this.FormSystemMenu.InsertSeparator(ScClose, true);
				this.FormSystemMenu.SetMenuItemBitmap(MenuIdSearch, Resources._16_search, true);
				this.FormSystemMenu.SetMenuItemBitmap(MenuIdSettings, Resources._16_tool, true);
				this.FormSystemMenu.SetMenuItemBitmap(MenuIdHistory, Resources._16_clock, true);
				this.FormSystemMenu.SetMenuItemBitmap(MenuIdHelp, Resources._16_light, true);
				this.FormSystemMenu.SetMenuItemBitmap(MenuIdInfo, Resources._16_info, true);
				this.FormSystemMenu.SetMenuItemBitmap(ScClose, Resources._16_cancel, true);
				return true;
			}
			return false;
		}

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			this.Initialize();
		}

		/// <summary>
		/// Uninitialize runs before base.OnClosing, so repositories and configuration are saved
		/// even if a handler later cancels the close.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e) {
			this.Uninitialize();
			base.OnClosing(e);
		}

		/// <summary>
		/// Switching composition on or off changes the colour of the bottom strip and decides
		/// whether glass is requested.
		/// </summary>
		protected override void OnDwmCompositionChanged() {
			this.DrawGlassAreas();
		}

		/// <summary>
		/// Toggles the window through ShowHideForm instead of letting the close action run.
		/// </summary>
		protected override bool OnNcrButtonOnCloseUp(Message message) {
			this.ShowHideForm(false);
			return true;
		}

		protected override void OnHotkey() {
			this.ShowHideForm(false);
		}

		/// <summary>
		/// Device arrival or removal only matters when the devices view is open. Only the list
		/// parts are rebuilt, and the command pane is left alone.
		/// </summary>
		protected override void OnDeviceChanged() {
			if(this.ActiveViewMode == Repository.Devices) {
				this.PrepareUIForViewMode(new UIThreadTag(this.ActiveViewMode, UIPart.AllListViewComplete));
			}
		}

		/// <summary>
		/// Keeps the window anchored when the taskbar or the screen layout moves the work area.
		/// </summary>
		protected override void OnWorkAreaChanged() {
			this.SetLocation();
		}

		/// <summary>
		/// The configuration must exist before InstallHotKey and SetLocation, because both read it.
		/// The two hotkey modifiers are combined with a bitwise OR. UserRepoGuid is cleared before
		/// the startup mode is set, so ActiveRepository resolves a base repository. The mode is
		/// Unknown here at first load and after Uninitialize, so the setter always prepares the
		/// startup view unless that view is itself Unknown.
		/// </summary>
		void Initialize() {
			this.repositoryManager = new RepositoryManager();
			this.configuration = new SCConfiguration(this.MinimumSize.Width, this.MinimumSize.Height);

			this.InstallHotKey(this.configuration.HotKey, this.configuration.HotKeyModifier1 | this.configuration.HotKeyModifier2);
			this.SetLocation();
			this.DrawGlassAreas();

			if(this.MustCreateControls) {
				this.CreateControls();
				this.MustCreateControls = false;
			}

			// Uninitialize removes these subscriptions again, so a Reinitialize does not attach
			// every handler a second time.
			this.OnInfo += this.InfoClicked;
			this.OnHelp += this.HelpClicked;
			this.OnHistory += this.HistoryClicked;
			this.OnSettings += this.SettingsClicked;
			this.OnSearch += this.SearchClicked;

			this.UserRepoGuid = Guid.Empty;
			this.ActiveViewMode = this.configuration.StartupRepository;
		}

		/// <summary>
		/// Saves repositories and writes configuration before anything is cleared. Setting the mode
		/// to Unknown raises MustCreateCmdLnkPanel, so the next Initialize rebuilds the command
		/// pane too. Afterwards the manager and configuration are null, and any call that reaches
		/// them fails until Initialize runs again.
		/// </summary>
		void Uninitialize() {
			this.UninstallHotKey();
			this.repositoryManager.SaveRepositories();
			this.configuration.WriteConfiguration();

			this.UserRepoGuid = Guid.Empty;
			this.ActiveViewMode = Repository.Unknown;

			this.OnSearch -= this.SearchClicked;
			this.OnSettings -= this.SettingsClicked;
			this.OnHistory -= this.HistoryClicked;
			this.OnHelp -= this.HelpClicked;
			this.OnInfo -= this.InfoClicked;

			this.configuration = null;
			this.repositoryManager = null;
		}

		/// <summary>
		/// Used after the settings control is accepted. Collecting between the two halves releases
		/// the previous repositories and images before new ones are loaded.
		/// </summary>
		void Reinitialize() {
			this.Uninitialize();
			GC.Collect();
			GC.WaitForPendingFinalizers();
			GC.Collect();
			this.Initialize();
		}

		/// <summary>
		/// With composition, the bottom 18 pixels become glass, matching the bottom table row, and
		/// black is what renders through as glass. Without composition, that strip takes the
		/// caption gradient colour instead, and the Activated and Deactivate handlers switch it
		/// between the active and inactive shades.
		/// </summary>
		void DrawGlassAreas() {
			if(OSSupport.IsCompositionEnabled) {
				this.tableLayoutPanel1.BackColor = Color.Black;
				Margins margins = new Margins(0, 0, 0, 18);
				GlassHelper.EnableGlassFrame(this, margins);
				return;
			}
			this.tableLayoutPanel1.BackColor = SystemColors.GradientActiveCaption;
		}

		void SetLocation() {
			// ScreenToShow indexes Screen.AllScreens. A screen that is no longer attached falls back
			// to the first one.
			Screen screen = Screen.AllScreens[this.configuration.ScreenToShow < Screen.AllScreens.Length ? this.configuration.ScreenToShow : 0];
			// VerDistance shifts the window horizontally and HorDistance shifts it vertically,
			// each plus a fixed 5-pixel gap from the screen edge.
			Point location = new Point(screen.WorkingArea.X, screen.WorkingArea.Y);

			switch(this.configuration.WindowAnchor) {
			case WindowAnchor.TopLeft:
				location.X += this.configuration.VerDistance + 5;
				location.Y += this.configuration.HorDistance + 5;
				break;
			// Example with a work area at (0,0) that is 1920 wide, a width of 640, VerDistance 10
			// and HorDistance 20. X is 0 + 1920 - (640 + 10 + 5) = 1265 and Y is 0 + 20 + 5 = 25.
			case WindowAnchor.TopRight:
				location.X += screen.WorkingArea.Width;
				location.X -= this.configuration.Width + this.configuration.VerDistance + 5;
				location.Y += this.configuration.HorDistance + 5;
				break;
			case WindowAnchor.BottomLeft:
				location.X += this.configuration.VerDistance + 5;
				location.Y += screen.WorkingArea.Height;
				location.Y -= this.configuration.Height + this.configuration.HorDistance + 5;
				break;
			case WindowAnchor.BottomRight:
				location.X += screen.WorkingArea.Width;
				location.X -= this.configuration.Width + this.configuration.VerDistance + 5;
				location.Y += screen.WorkingArea.Height;
				location.Y -= this.configuration.Height + this.configuration.HorDistance + 5;
				break;
			case WindowAnchor.Center:
				// Center places the window in the middle of the work area, plus the distances.
				location.X += (screen.WorkingArea.Width - this.configuration.Width) / 2 + this.configuration.VerDistance;
				location.Y += (screen.WorkingArea.Height - this.configuration.Height) / 2 + this.configuration.HorDistance;
				break;
			}

			// The size comes from configuration on every call, so a window resized by other means
			// snaps back to the configured size when it is next shown.
			this.Size = new Size(this.configuration.Width, this.configuration.Height);
			this.Location = new Point(location.X, location.Y);
		}

		/// <summary>
		/// Maps a control's position, which is relative to its parent, to screen coordinates
		/// through that parent and then back to this form's client coordinates.
		/// </summary>
		Point CalcLocationOnForm(Control control) {
			return this.PointToClient(control.Parent.PointToScreen(control.Location));
		}

		/// <summary>
		/// Puts an in-window panel over the given host panel. The overlays cover both panes, and
		/// the system menu is disabled, which also makes SCMainFormKeyUp and ShowComputerMenu
		/// ignore input until CloseRequestCloseControl runs.
		/// </summary>
		void ShowRequestCloseControl(RequestCloseControl requestCloseControl, Panel panel) {
			this.CheckCommandPaneParentFocus();
			this.EnableOverlay(true);
			this.EnableFrameMenu(false);

			panel.Controls.Add(requestCloseControl);
			requestCloseControl.BringToFront();
		}

		/// <summary>
		/// Undoes ShowRequestCloseControl. Disposing the control also removes it from its parent
		/// panel, so no separate Controls.Remove is needed.
		/// </summary>
		void CloseRequestCloseControl(RequestCloseControl requestCloseControl) {
			this.EnableOverlay(false);
			this.EnableFrameMenu(true);

			requestCloseControl.SendToBack();
			requestCloseControl.Dispose();
		}

		/// <summary>
		/// IsDialogActive is raised only for the duration of the blocking ShowDialog call. The
		/// overlay dims the panes behind the dialog, and both are restored once the dialog returns.
		/// </summary>
		DialogResult ShowDialogModal(Form form) {
			this.CheckCommandPaneParentFocus();
			this.EnableOverlay(true);
			this.IsDialogActive = true;
			DialogResult result = form.ShowDialog();
			this.IsDialogActive = false;
			this.EnableOverlay(false);
			return result;
		}

		/// <summary>
		/// Same bracket as ShowDialogModal, for task dialogs, whose Show call also blocks until the
		/// user answers.
		/// </summary>
		TaskDialogResult ShowTaskDialogModal(TaskDialog taskDialog) {
			this.CheckCommandPaneParentFocus();
			this.EnableOverlay(true);
			this.IsDialogActive = true;
			TaskDialogResult result = taskDialog.Show();
			this.IsDialogActive = false;
			this.EnableOverlay(false);
			return result;
		}

		/// <summary>
		/// Moves focus to the panel that hosts the command pane, but only if that panel can take
		/// focus and does not already have it.
		/// </summary>
		void CheckCommandPaneParentFocus() {
			Control parent = this.commandPane.Parent;
			if(parent != null && !parent.Focused && parent.CanFocus) {
				parent.Focus();
			}
		}

		/// <summary>
		/// Toggling system-menu access is also what gates the keyboard shortcuts and the computer
		/// menu.
		/// </summary>
		void EnableFrameMenu(bool enableMenu) {
			this.IsSystemMenuAccessible = enableMenu;
		}

		void EnableOverlay(bool enableOverlay) {
			if(!enableOverlay) {
				this.commandPane.HideOverlay();
				this.searchListView.HideOverlay();
				return;
			}
			this.commandPane.ShowOverlay();
			this.searchListView.ShowOverlay();
		}

		/// <summary>
		/// Unknown only marks the command pane for rebuilding and reports success. The first real
		/// mode after that loads every part. Later changes rebuild the search box and all list-view
		/// parts but keep the existing command pane.
		/// </summary>
		bool PrepareUIForViewMode(Repository viewMode) {
			if(viewMode == Repository.Unknown) {
				this.MustCreateCmdLnkPanel = true;
				return true;
			}

			if(this.MustCreateCmdLnkPanel) {
				this.MustCreateCmdLnkPanel = false;
				return this.PrepareUIForViewMode(new UIThreadTag(viewMode, UIPart.All));
			}

			return this.PrepareUIForViewMode(new UIThreadTag(viewMode, UIPart.SearchBox | UIPart.AllListView | UIPart.AllListViewImages | UIPart.AllListViewContextMenu | UIPart.AllListViewView));
		}

		/// <summary>
		/// Returns true as soon as the worker has started. The UI parts are prepared later, so code
		/// right after this call still sees the previous list.
		/// </summary>
		bool PrepareUIForViewMode(UIThreadTag tag) {
			using(BackgroundWorkerEx backgroundWorker = new BackgroundWorkerEx()) {
				backgroundWorker.Tag = tag;
				backgroundWorker.DoWork += this.PrepareUIForViewMode;
				backgroundWorker.RunWorkerCompleted += this.PrepareUIForViewModeCompleted;
				backgroundWorker.RunWorkerAsync();
				return true;
			}
		}

		/// <summary>
		/// Runs on a worker thread, but every step is invoked synchronously onto the UI thread. The
		/// lock makes overlapping preparations run one after another. Images and the context menu
		/// come after the items because they iterate the items and rely on the sorter that
		/// PrepareListView installs. The view step runs after EndUpdate.
		/// </summary>
		void PrepareUIForViewMode(object sender, DoWorkEventArgs e) {
			lock(this) {
				this.IsUIThreadingActive = true;
				this.Invoke(new MethodInvoker(() => this.Cursor = Cursors.WaitCursor));

				BackgroundWorkerEx backgroundWorker = sender as BackgroundWorkerEx;
				if(backgroundWorker != null) {
					UIThreadTag tag = backgroundWorker.Tag as UIThreadTag;
					if(tag != null) {
						if(tag.IsPartToLoad(UIPart.CmdLnkPanel)) {
							this.Invoke(new MethodInvoker(() => this.PrepareCommandPane(tag.ToViewMode)));
						}

						if(tag.IsPartToLoad(UIPart.SearchBox)) {
							this.Invoke(new MethodInvoker(() => this.PrepareSearchBox(tag.ToViewMode)));
						}

						// BeginUpdate and EndUpdate bracket the item, image and context-menu
						// steps, so the list repaints once instead of after each change.
						this.Invoke(new MethodInvoker(() => this.ListView.BeginUpdate()));

						if(tag.IsPartToLoad(UIPart.AllListView)) {
							this.Invoke(new MethodInvoker(() => this.PrepareListView(tag.ToViewMode, tag.ForceReload)));
						}

						if(tag.IsPartToLoad(UIPart.AllListViewImages)) {
							this.Invoke(new MethodInvoker(() => this.PrepareListViewImageList(tag.ToViewMode)));
						}

						if(tag.IsPartToLoad(UIPart.AllListViewContextMenu)) {
							this.Invoke(new MethodInvoker(() => this.PrepareLVContextMenu(tag.ToViewMode)));
						}

						this.Invoke(new MethodInvoker(() => this.ListView.EndUpdate()));

						if(tag.IsPartToLoad(UIPart.AllListViewView)) {
							this.Invoke(new MethodInvoker(() => this.PrepareListViewView(tag.ToViewMode)));
						}
					}
				}
			}
		}

		/// <summary>
		/// Runs on the UI thread once the work finishes. Any exception from the worker is rethrown
		/// there as UnrecoverableStateException, with the worker's message, before the busy flag
		/// and the cursor are reset.
		/// </summary>
		void PrepareUIForViewModeCompleted(object sender, RunWorkerCompletedEventArgs e) {
			BackgroundWorkerEx backgroundWorker = sender as BackgroundWorkerEx;
			if(backgroundWorker != null) {
				backgroundWorker.DoWork -= this.PrepareUIForViewMode;
				backgroundWorker.RunWorkerCompleted -= this.PrepareUIForViewModeCompleted;
			}

			if(e.Error != null) {
				throw new UnrecoverableStateException(Resources.errorPrepareUIForViewMode, e.Error.Message);
			}

			this.IsUIThreadingActive = false;
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Rebuilds the command pane from scratch. Base repositories come first, in dictionary key
		/// order, and only visible ones appear. Each of the three group dividers is added at most
		/// once, just before the first visible member of its group. The devices divider appears
		/// only when Favorites is visible, so without Favorites the devices group starts at the top
		/// with no divider.
		/// </summary>
		void PrepareCommandPane(Repository viewMode) {
			this.commandPane.Clear();
			this.commandPane.SuspendLayout();

			bool isDevicesDividerAdded = false;
			bool isFeedsDividerAdded = false;
			bool isUtilitiesDividerAdded = false;

			foreach(Repository repoType in this.repositoryManager.BaseRepositories.Keys) {
				if(this.repositoryManager.BaseRepositories[repoType].IsVisible) {
					if(!isDevicesDividerAdded && this.repositoryManager.BaseRepositories[Repository.Favorites].IsVisible &&
						(repoType == Repository.Devices || repoType == Repository.SpecialFolders || repoType == Repository.WinTools)) {
						this.commandPane.AddDivider();
						isDevicesDividerAdded = true;
					}

					if(!isFeedsDividerAdded && this.repositoryManager.BaseRepositories.Where(itm => itm.Value.IsVisible && itm.Key >= Repository.Feeds && itm.Key <= Repository.Notes).Count() > 0 &&
						(repoType == Repository.Feeds || repoType == Repository.Notes)) {
						this.commandPane.AddDivider();
						isFeedsDividerAdded = true;
					}

					if(!isUtilitiesDividerAdded && this.repositoryManager.BaseRepositories.Where(itm => itm.Value.IsVisible && itm.Key >= Repository.Utilities && itm.Key <= Repository.Office).Count() > 0 &&
						(repoType == Repository.Utilities || repoType == Repository.Development || repoType == Repository.Games || repoType == Repository.Internet || repoType == Repository.Multimedia || repoType == Repository.Office)) {
						this.commandPane.AddDivider();
						isUtilitiesDividerAdded = true;
					}

					this.commandPane.AddCmdLnk(RepositoryInfo.StdRepositoriesDictEG[repoType], this.CmdLnkClicked);
				}
			}

			// A divider separates custom from base links only when both sides have at least one
			// visible entry.
			if(this.repositoryManager.CustomRepositories.Where(itm => itm.Value.IsVisible).Count() > 0) {
				if(this.repositoryManager.BaseRepositories.Where(itm => itm.Value.IsVisible).Count() > 0) {
					this.commandPane.AddDivider();
				}
			}

			// Custom links carry their repository guid and an icon taken from the repository's
			// ImageLink. UsrCmdLnkClicked reads both back from the link's Tag.
			foreach(Guid repoGuid in this.repositoryManager.CustomRepositories.Keys) {
				if(this.repositoryManager.CustomRepositories[repoGuid].IsVisible) {
					string repoName = this.repositoryManager.CustomRepositories[repoGuid].Name;
					Bitmap repoImage = ExtractIcon.GetBitmapIndexedMedium(this.repositoryManager.CustomRepositories[repoGuid].ImageLink);

					this.commandPane.AddUsrCmdLnk(repoGuid, repoName, repoImage, this.UsrCmdLnkClicked);
				}
			}

			this.commandPane.ResumeLayout(true);
		}

		/// <summary>
		/// Acts only while a snapshot exists. It resets the search box and drops the snapshot, so
		/// the next full reload starts unfiltered.
		/// </summary>
		void PrepareSearchBox(Repository viewMode) {
			if(this.UnfilteredItems != null) {
				this.SearchBox.Reset();

				Array.Clear(this.UnfilteredItems, 0, this.UnfilteredItems.Length);
				this.UnfilteredItems = null;
			}
		}

		/// <summary>
		/// Three paths. With a filter, the list is rebuilt from the snapshot's matches. Without a
		/// filter but with a snapshot, everything is restored from the snapshot and the snapshot is
		/// dropped. Otherwise the repository is reloaded completely and the handlers, sorter and
		/// background are set up again.
		/// </summary>
		void PrepareListView(Repository viewMode, bool forceReload) {
			if(this.IsActiveViewModeFiltered) {
				List<ListViewItemEx> filteredItems = new List<ListViewItemEx>();

				// Snapshot slots can be null, because SearchBoxTextChanged sizes the array by the
				// item count but copies only items that belong to a group.
				for(int index = 0; index < this.UnfilteredItems.Count(); index++) {
					ListViewItemEx item = this.UnfilteredItems[index];

					if(item != null) {
						IRepositoryItem repositoryItem = item.Tag as IRepositoryItem;

						// Matching is a case-insensitive substring test on the repository item
						// text. For example, the filter "note" upper-cases to "NOTE" and matches
						// an item named "Notepad".
						if(repositoryItem != null && repositoryItem.Text.ToUpperInvariant().Contains(this.SearchBox.Text.ToUpperInvariant())) {
							// The snapshot keeps its own instances. Only clones reach the list, so
							// snapshot items never become owned by the list view and can be reused
							// on the next keystroke.
							filteredItems.Add((ListViewItemEx)this.UnfilteredItems[index].Clone());
						}
					}
				}

				// The shown list is rebuilt from the matches every time the filter runs.
				this.ListView.Groups.Clear();
				this.ListView.Items.Clear();

				foreach(ListViewItemEx item in filteredItems) {
					if(!this.ListView.Groups.Contains(item.Group)) {
						this.ListView.Groups.Add(item.Group);
					}
					this.ListView.Items.Add((ListViewItemEx)item.Clone());
				}
			}
			else {
				if(this.UnfilteredItems != null) {
					this.ListView.Groups.Clear();
					this.ListView.Items.Clear();

					foreach(ListViewItemEx item in this.UnfilteredItems) {
						if(!this.ListView.Groups.Contains(item.Group)) {
							this.ListView.Groups.Add(item.Group);
						}
						this.ListView.Items.Add((ListViewItemEx)item.Clone());
					}

					// Dropping the snapshot after a restore means the next search keystroke
					// captures a fresh one from the restored list.
					Array.Clear(this.UnfilteredItems, 0, this.UnfilteredItems.Length);
					this.UnfilteredItems = null;

					return;
				}

				// Every handler is detached before the reload and attached again at the end, so
				// each stays subscribed exactly once no matter how many reloads happen.
				this.ListView.ColumnClick -= this.ListViewColumnClick;
				this.ListView.ItemCheck -= this.ListViewItemCheck;
				this.ListView.KeyUp -= this.ListViewKeyUp;
				this.ListView.MouseDoubleClick -= this.ListViewMouseDoubleClick;
				this.ListView.DragEnter -= this.ListViewDragEnter;
				this.ListView.DragDrop -= this.ListViewDragDrop;

				// The image lists are detached here because PrepareListViewImageList disposes and
				// replaces their images after this reload.
				this.ListView.SmallImageList = null;
				this.ListView.LargeImageList = null;

				this.ListView.Groups.Clear();
				this.ListView.Items.Clear();

				// All sorters start from their reset state. PrepareLVContextMenu then applies the
				// column and order stored in the active repository.
				this.columnSorterStd.Reset();
				this.columnSorterDevices.Reset();
				this.columnSorterNotes.Reset();
				this.columnSorterNumeral.Reset();

				// The old headers are disposed and removed, because each repository adds its own
				// columns when it fills the list view.
				foreach(ColumnHeader header in this.ListView.Columns) header.Dispose();

				this.ListView.Columns.Clear();

				switch(viewMode) {
				case Repository.Favorites:
					this.repositoryManager.GetBaseRepository(Repository.Favorites).AddRepositoryToListView(this.ListView);
					break;
				case Repository.Devices:
					this.repositoryManager.GetBaseRepository(Repository.Devices).AddRepositoryToListView(this.ListView);
					break;
				case Repository.SpecialFolders:
					this.repositoryManager.GetBaseRepository(Repository.SpecialFolders).AddRepositoryToListView(this.ListView);
					break;
				case Repository.WinTools:
					this.repositoryManager.GetBaseRepository(Repository.WinTools).AddRepositoryToListView(this.ListView);
					break;
				// This case runs inside an Invoke from the preparation worker, which therefore
				// waits here until the feeds are loaded. EndUpdate, Refresh and BeginUpdate
				// repaint the emptied list before the modal wait form appears. forceReload travels
				// as the worker argument, and ShowDialogModal blocks until
				// FeedsWorkerRunWorkerCompleted closes the form.
				case Repository.Feeds: // start of feedworker...
					this.ListView.EndUpdate();
					this.ListView.Refresh();
					this.ListView.BeginUpdate();

					this.ListView.AddColumnHeader(RepositoryInfo.RepositoryText(viewMode), 200, HorizontalAlignment.Left);

					using(BackgroundWorkerEx backgroundWorker = new BackgroundWorkerEx()) {
						backgroundWorker.WorkerReportsProgress = true;
						backgroundWorker.DoWork += this.FeedsWorkerDoWork;
						backgroundWorker.ProgressChanged += this.FeedsWorkerProgressChanged;
						backgroundWorker.RunWorkerCompleted += this.FeedsWorkerRunWorkerCompleted;

						using(WaitForm frmWaiting = new WaitForm()) {
							backgroundWorker.Tag = frmWaiting;
							backgroundWorker.RunWorkerAsync(forceReload);

							frmWaiting.Text = Resources.waitFormFeedsTitle;
							this.ShowDialogModal(frmWaiting);
						}

						backgroundWorker.DoWork -= this.FeedsWorkerDoWork;
						backgroundWorker.ProgressChanged -= this.FeedsWorkerProgressChanged;
						backgroundWorker.RunWorkerCompleted -= this.FeedsWorkerRunWorkerCompleted;
					}
					break; // end of feedworker...
				case Repository.Notes:
					this.repositoryManager.GetBaseRepository(Repository.Notes).AddRepositoryToListView(this.ListView);
					break;
				case Repository.Custom:
					this.repositoryManager.GetCustomRepository(this.UserRepoGuid).AddRepositoryToListView(this.ListView);
					break;
				default:
					this.repositoryManager.GetBaseRepository(viewMode).AddRepositoryToListView(this.ListView);
					break;
				}

				// Favorites, WinTools, custom repositories and every other mode not listed here
				// fall back to the standard sorter.
				switch(viewMode) {
				case Repository.Devices:
					this.ListView.ListViewItemSorter = this.columnSorterDevices;
					break;
				case Repository.SpecialFolders:
					this.ListView.ListViewItemSorter = this.columnSorterNumeral;
					break;
				case Repository.Feeds:
					this.ListView.ListViewItemSorter = this.columnSorterNumeral;
					break;
				case Repository.Notes:
					this.ListView.ListViewItemSorter = this.columnSorterNotes;
					break;
				default:
					this.ListView.ListViewItemSorter = this.columnSorterStd;
					break;
				}

				// Base repositories provide their own background image. A null result means a
				// custom repository, whose icon is drawn 160 pixels lower and is looked up by
				// UserRepoGuid.
				Int32 verOffset = 0;
				Bitmap img = RepositoryInfo.RepositoryImageBigTransparent(viewMode);

				if(img == null) {
					verOffset = 160;
					img = ExtractIcon.GetBitmapIndexedLarge(this.repositoryManager.CustomRepositories[this.UserRepoGuid].ImageLink);
				}
				this.ListView.SetBackgroundImage(img, verOffset);

				this.ListView.ColumnClick += this.ListViewColumnClick;
				this.ListView.ItemCheck += this.ListViewItemCheck;
				this.ListView.KeyUp += this.ListViewKeyUp;
				this.ListView.MouseDoubleClick += this.ListViewMouseDoubleClick;
				this.ListView.DragEnter += this.ListViewDragEnter;
				this.ListView.DragDrop += this.ListViewDragDrop;
			}
		}

		/// <summary>
		/// The previous images are disposed before the list is cleared. Feeds and notes share one
		/// document icon at index 0. Other views extract each item's own icon from its link, and
		/// items whose icon cannot be extracted keep their index unchanged.
		/// </summary>
		void PrepareListViewImageList(Repository viewMode) {
			foreach(Image img in this.allListViewImages.Images) {
				img.Dispose();
			}
			this.allListViewImages.Images.Clear();

			switch(viewMode) {
			case Repository.Feeds:
				this.allListViewImages.Images.Add(Resources._32_docFeed);

				foreach(ListViewItemEx item in this.ListView.Items) {
					item.ImageIndex = 0;
				}
				break;
			case Repository.Notes:
				this.allListViewImages.Images.Add(Resources._32_docText);

				foreach(ListViewItemEx item in this.ListView.Items) {
					item.ImageIndex = 0;
				}
				break;
			default:
				foreach(ListViewItemEx item in this.ListView.Items) {
					IRepositoryItem repositoryItem = item.Tag as IRepositoryItem;
					if(repositoryItem != null) {
						Icon icon = ExtractIcon.GetIconLarge(repositoryItem.ItemLink);
						if(icon != null) {
							// Icons are keyed by a hash of their bitmap, so items that share an
							// icon share one ImageList slot. The index is then looked up by that
							// key.
							// The image list keeps its own copy, so the icon and its bitmap are released.
							Bitmap iconBitmap = icon.ToBitmap();
							var hash = ExtractIcon.ComputeHash(iconBitmap);
							iconBitmap.Dispose();
							if(!this.allListViewImages.Images.ContainsKey(hash))
								this.allListViewImages.Images.Add(hash, icon);
							item.ImageIndex = this.allListViewImages.Images.IndexOfKey(hash);
							icon.Dispose();
						}
					}
				}
				break;
			}

			// Both lists point at the same images, so the Details and Tile views show identical
			// icons.
			this.ListView.SmallImageList = this.allListViewImages;
			this.ListView.LargeImageList = this.allListViewImages;
		}

		/// <summary>
		/// Picks the context menu for the mode and then applies the stored sort column and order,
		/// each of which sorts the list again. The view checkmark is synced only when the chosen
		/// menu is a ContextMenuView.
		/// </summary>
		void PrepareLVContextMenu(Repository viewMode) {
			switch(viewMode) {
			case Repository.Favorites:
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

			this.SetSortColumn(this.ActiveRepository.SortColumn);
			this.SetSortOrder(this.ActiveRepository.SortOrder);

			ContextMenuView contxtMenu = this.ListView.ContextMenu as ContextMenuView;
			if(contxtMenu != null) {
				contxtMenu.SetViewChecked(this.ActiveRepository.View);
			}
		}

		/// <summary>
		/// Tiles are 206 by 38 pixels, and Devices and Notes use a height of 46. Groups are
		/// collapsible for Devices, Favorites, SpecialFolders and Feeds, because the Devices case
		/// changes only the height. Every other mode gets normal groups. The view itself comes from
		/// the active repository.
		/// </summary>
		void PrepareListViewView(Repository viewMode) {
			Int32 lvTileWidth = 206;
			Int32 lvTileHeight = 38;
			NativeMethods.ListViewGroupState lvGroupState = NativeMethods.ListViewGroupState.Collapsible;

			switch(viewMode) {
			case Repository.Devices:
				lvTileHeight = 46;
				break;
			case Repository.WinTools:
				lvGroupState = NativeMethods.ListViewGroupState.Normal;
				break;
			case Repository.Notes:
				lvGroupState = NativeMethods.ListViewGroupState.Normal;
				lvTileHeight = 46;
				break;
			case Repository.Favorites:
			case Repository.SpecialFolders:
			case Repository.Feeds:
				break;
			default:
				lvGroupState = NativeMethods.ListViewGroupState.Normal;
				break;
			}

			this.ListView.TileWidth = lvTileWidth;
			this.ListView.TileHeight = lvTileHeight;
			this.ListView.View = this.ActiveRepository.View;
			this.ListView.SetGroupState(lvGroupState);
		}

		/// <summary>
		/// Runs on the worker thread. Feed items are read in the background, but groups are created
		/// on the UI thread, and all items are added in one AddRange at the end. Each group's Tag
		/// holds its feed provider, which the edit and remove handlers read back through
		/// item.Group.Tag. With no providers the loop is skipped and an empty range is added.
		/// </summary>
		void FeedsWorkerDoWork(object sender, DoWorkEventArgs e) {
			BackgroundWorkerEx backgroundWorker = (BackgroundWorkerEx)sender;
			List<ListViewItemEx> list = new List<ListViewItemEx>();
			RepositoryFeeds feedsRepository = (RepositoryFeeds)this.repositoryManager.GetBaseRepository(Repository.Feeds);
			IOrderedEnumerable<KeyValuePair<Guid, IRepositoryItem>> feedProviderDict = feedsRepository.ReadRepository();

			int feedCount = feedProviderDict.Count();
			for(int index = 0; index < feedCount; index++) {
				KeyValuePair<Guid, IRepositoryItem> feedProvider = feedProviderDict.ElementAt(index);

				// The percentage is truncated. With three feeds it reports 33, 66 and 100, because
				// 1/3*100 = 33.3 and 2/3*100 = 66.7 are cut down to whole numbers.
				backgroundWorker.ReportProgress((int)((double)(index + 1) / feedCount * 100d), new FeedUserState(feedProvider.Value.Text, index + 1, feedCount));

				ListViewGroup grp = null;
				// Groups are keyed by the loop index as a string. The group made on the UI thread
				// is captured through the closure, so grp is set once Invoke returns.
				this.ListView.Invoke(new MethodInvoker(() => grp = this.ListView.Groups.Add(index.ToString(CultureInfo.CurrentCulture), feedProvider.Value.Text)));

				ListViewItemEx[] feedItems = feedsRepository.ReadFeedItems(feedProvider.Key, (bool)e.Argument);
				// A provider whose items cannot be read keeps an empty group with no Tag.
				if(feedItems != null) {
					grp.Tag = feedProvider.Value;
					foreach(ListViewItemEx item in feedItems) {
						item.Group = grp;
					}
					list.AddRange(feedItems);
				}
			}

			this.ListView.Invoke(new MethodInvoker(() => this.ListView.Items.AddRange(list.ToArray())));
		}

		/// <summary>
		/// Runs on the UI thread through the worker's progress event and shows the feed number, the
		/// total and the current name in the wait form.
		/// </summary>
		void FeedsWorkerProgressChanged(object sender, ProgressChangedEventArgs e) {
			BackgroundWorkerEx backgroundWorker = sender as BackgroundWorkerEx;
			if(backgroundWorker != null) {
				WaitForm frmWaiting = backgroundWorker.Tag as WaitForm;
				if(frmWaiting != null) {
					FeedUserState userState = e.UserState as FeedUserState;
					if(userState != null) {
						frmWaiting.Content = StrHlp.FormatCC(Resources.waitFormFeedsContent, new object[] { userState.CurrentFeedNum, userState.MaxFeeds, userState.CurrentFeedName });
						frmWaiting.ProgressBar.Value = e.ProgressPercentage;
					}
				}
			}
		}

		/// <summary>
		/// Closing the wait form ends the ShowDialogModal call in PrepareListView. Only then is a
		/// worker error rethrown, so the form never stays open behind the exception.
		/// </summary>
		void FeedsWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
			BackgroundWorkerEx backgroundWorker = sender as BackgroundWorkerEx;
			if(backgroundWorker != null) {
				WaitForm frmWaiting = backgroundWorker.Tag as WaitForm;
				if(frmWaiting != null) {
					frmWaiting.CloseWait();
					if(e.Error != null) {
						throw new UnrecoverableStateException(Resources.errorFeedsWorkerThread, e.Error.Message);
					}
				}
			}
		}

		/// <summary>
		/// Without composition, the bottom strip follows the active and inactive caption colours,
		/// like a title bar.
		/// </summary>
		void SCMainFormActivated(object sender, EventArgs e) {
			if(!OSSupport.IsCompositionEnabled) {
				this.tableLayoutPanel1.BackColor = SystemColors.GradientActiveCaption;
			}
		}

		void SCMainFormDeactivate(object sender, EventArgs e) {
			if(!OSSupport.IsCompositionEnabled) {
				this.tableLayoutPanel1.BackColor = SystemColors.GradientInactiveCaption;
			}
		}

		/// <summary>
		/// Captures the window plus a 5-pixel border on each side, so a 640x480 window yields a
		/// 650x490 image taken from (X-5, Y-5). It is saved under a fixed name in the Pictures
		/// folder, replacing any earlier capture.
		/// </summary>
		void SaveScreenshot() {
			using(Bitmap screenshot = new Bitmap(this.Bounds.Width + 10, this.Bounds.Height + 10)) {
				using(Graphics graphics = Graphics.FromImage(screenshot)) {
					graphics.CopyFromScreen(this.Location.X - 5, this.Location.Y - 5, 0, 0, screenshot.Size);
					screenshot.Save(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), "StartCompScreenshot.png"));
				}
			}
		}

		/// <summary>
		/// The timer fires once, because AutoReset is false, and SynchronizingObject puts this
		/// handler on the UI thread. The handler then unsubscribes and disposes its own timer.
		/// </summary>
		void ScreenshotTimerElapsed(object sender, ElapsedEventArgs e) {
			this.SaveScreenshot();

			System.Timers.Timer timer = sender as System.Timers.Timer;
			if(timer != null) {
				timer.Elapsed -= this.ScreenshotTimerElapsed;
				timer.Dispose();
			}
		}

		/// <summary>
		/// Shortcuts work only while the system menu is accessible, which means no in-window panel
		/// is open. Ctrl+P captures the window at once and Alt+P captures it after two seconds. F1
		/// opens help, F3 focuses the search box and Shift+F3 opens the search panel. F5 and F6
		/// simulate right clicks.
		/// </summary>
		void SCMainFormKeyUp(object sender, KeyEventArgs e) {
			if(this.IsSystemMenuAccessible) {
				if(e.KeyCode == Keys.P && e.Modifiers == Keys.Control) {
					this.SaveScreenshot();
					e.Handled = true;
				}
				else if(e.KeyCode == Keys.P && e.Modifiers == Keys.Alt) {
					System.Timers.Timer screenshotTimer = new System.Timers.Timer(2000d);
					screenshotTimer.AutoReset = false;
					screenshotTimer.Elapsed += this.ScreenshotTimerElapsed;
					screenshotTimer.SynchronizingObject = this;
					screenshotTimer.Enabled = true;
					e.Handled = true;
				}
				else if(e.KeyCode == Keys.F1 && e.Modifiers == Keys.None) {
					this.HelpClicked(this, EventArgs.Empty);
					e.Handled = true;
				}
				else if(e.KeyCode == Keys.F3 && e.Modifiers == Keys.None) {
					this.SearchBox.Focus();
					e.Handled = true;
				}
				else if(e.KeyCode == Keys.F3 && e.Modifiers == Keys.Shift) {
					this.SearchClicked(this, EventArgs.Empty);
					e.Handled = true;
				}
				else if(e.KeyCode == Keys.F5 && e.Modifiers == Keys.None) {
					// Right-clicks the middle of the title bar. Its height is the gap between the
					// window top and the top of the client area in screen coordinates.
					Rectangle clientRect = this.RectangleToScreen(this.ClientRectangle);
					int titleHeight = clientRect.Top - this.Top;
					int x = this.Location.X + this.Width / 2;
					int y = this.Location.Y + titleHeight / 2;
					MouseHelper.DoMouseRightClick(x, y);
					e.Handled = true;
				}
				else if(e.KeyCode == Keys.F6 && e.Modifiers == Keys.None) {
					Rectangle clientRect = this.RectangleToScreen(this.ClientRectangle);
					// Targets the middle of the bottom strip. Example: a border of 8 plus the
					// 18-pixel row gives 26, so y is Location.Y + Height - 13. The right click
					// lands on the outer table, whose MouseUp opens the computer menu.
					int bottomHeight = this.Bottom - clientRect.Bottom + (int)this.tableLayoutPanel1.RowStyles[1].Height;
					int x = this.Location.X + this.Width / 2;
					int y = this.Location.Y + this.Height - bottomHeight / 2;
					MouseHelper.DoMouseRightClick(x, y);
					e.Handled = true;
				}

				// This message is sent after any key-up processed here, whether or not a shortcut
				// matched.
				NativeMethods.SendMessage(this.Handle, WmChangeUiState, new IntPtr(NativeMethods.MakeLong(1, 1)), (string)null);
			}
		}

		/// <summary>
		/// The computer menu opens only for the right button, and not while an in-window panel has
		/// disabled the system menu.
		/// </summary>
		void ShowComputerMenu(object sender, MouseEventArgs e) {
			Control control = sender as Control;
			if(control != null && e.Button == MouseButtons.Right && this.IsSystemMenuAccessible) {
				this.contextMenuComputer.Show(control, e.Location);
			}
		}

		void TableLayoutPanel1MouseUp(object sender, MouseEventArgs e) {
			this.ShowComputerMenu(sender, e);
		}

		void TableLayoutPanel1MouseDoubleClick(object sender, MouseEventArgs e) {
		}

		/// <summary>
		/// A right click on the tray icon closes the form, which runs Uninitialize through
		/// OnClosing. Other buttons are ignored.
		/// </summary>
		void NotifyIconClicked(object sender, MouseEventArgs e) {
			if(e.Button == MouseButtons.Left) {
				this.ShowHideForm(false);
				return;
			}
			if(e.Button == MouseButtons.Right) {
				this.Close();
			}
		}

		void CmdLnkClicked(object sender, EventArgs e) {
			CommandLink commandLink = sender as CommandLink;
			if(commandLink != null) {
				// The link's Tag holds the repository guid, which is mapped back to its enum
				// value. Unknown and Custom are ignored. UserRepoGuid is cleared before the mode
				// changes, so the preparation resolves a base repository.
				Repository repository = RepositoryInfo.StdRepositoriesDictGE[(Guid)commandLink.Tag];
				if(repository != Repository.Unknown && repository != Repository.Custom) {
					this.UserRepoGuid = Guid.Empty;
					this.ActiveViewMode = repository;
				}
			}
		}

		void UsrCmdLnkClicked(object sender, EventArgs e) {
			CommandLink commandLink = sender as CommandLink;
			if(commandLink != null) {
				// The Tag is a string with the link type and the guid separated by a backslash.
				// Clicking the custom repository already on screen does nothing. For a different
				// one, the guid is stored first, because the setter re-prepares for Custom even
				// when the mode is unchanged.
				string[] tagParts = ((string)commandLink.Tag).Split(new char[] { '\\' });
				string linkType = tagParts[0];
				Guid repoGuid = new Guid(tagParts[1]);

				if(linkType == RepositoryInfo.Custom && repoGuid != this.UserRepoGuid) {
					this.UserRepoGuid = repoGuid;
					this.ActiveViewMode = Repository.Custom;
				}
			}
		}

		void LogOffClicked(object sender, EventArgs e) {
			Win32OperatingSystem.Shutdown(NativeMethods.Win32ShutdownFlags.LogOff);
		}

		void LockClicked(object sender, EventArgs e) {
			NativeMethods.LockWorkStation();
		}

		void SuspendClicked(object sender, EventArgs e) {
			// The two false arguments ask Windows neither to force the suspend nor to disable wake
			// events. Hibernate passes the same flags.
			Application.SetSuspendState(PowerState.Suspend, false, false);
		}

		void HibernateClicked(object sender, EventArgs e) {
			Application.SetSuspendState(PowerState.Hibernate, false, false);
		}

		void RebootClicked(object sender, EventArgs e) {
			Win32OperatingSystem.Shutdown(NativeMethods.Win32ShutdownFlags.Reboot);
		}

		void ShutdownClicked(object sender, EventArgs e) {
			Win32OperatingSystem.Shutdown(NativeMethods.Win32ShutdownFlags.Shutdown);
		}

		void InfoClicked(object sender, EventArgs e) {
			using(AboutForm aboutForm = new AboutForm()) {
				this.ShowDialogModal(aboutForm);
			}
		}

		/// <summary>
		/// A help window closed by the user is disposed, so a new one is created. Otherwise the
		/// existing one is shown again and brought forward.
		/// </summary>
		void HelpClicked(object sender, EventArgs e) {
			if(this.HelpForm != null && !this.HelpForm.IsDisposed) {
				this.HelpForm.Show();
				this.HelpForm.Activate();
				return;
			}

			this.HelpForm = new HelpForm();
			this.HelpForm.Show();
		}

		/// <summary>
		/// The history panel covers only the list host. Its close request removes it through
		/// CloseRequestCloseControl.
		/// </summary>
		void HistoryClicked(object sender, EventArgs e) {
			HistoryControl historyControl = new HistoryControl();
			historyControl.RequestClose += (s, ea) => {
				RequestCloseControl closeControl = ea.CloseControl;
				if(closeControl != null) {
					this.CloseRequestCloseControl(closeControl);
				}
			};
			this.ShowRequestCloseControl(historyControl, this.panel4);
		}

		/// <summary>
		/// The settings control works on the current configuration and repository manager. On OK,
		/// the edited copies replace them, and Reinitialize saves those copies and then builds
		/// fresh instances in Initialize. The control is closed afterwards in every case.
		/// </summary>
		void SettingsClicked(object sender, EventArgs e) {
			SettingsControl settingsControl = new SettingsControl(this.configuration, this.repositoryManager);
			settingsControl.RequestClose += (s, ea) => {
				SettingsControl closeControl = ea.CloseControl as SettingsControl;
				if(closeControl != null) {
					if(ea.CloseResult == DialogResult.OK) {
						this.repositoryManager = closeControl.NewRepositoryManager;
						this.configuration = closeControl.NewConfigData;
						this.Reinitialize();
					}
					this.CloseRequestCloseControl(closeControl);
				}
			};
			this.ShowRequestCloseControl(settingsControl, this.panel4);
		}

		void SearchClicked(object sender, EventArgs e) {
			SearchControl searchControl = new SearchControl();
			searchControl.RequestClose += (s, ea) => {
				RequestCloseControl closeControl = ea.CloseControl;
				if(closeControl != null) {
					this.CloseRequestCloseControl(closeControl);
				}
			};
			// The search panel goes on the outer content panel, so it covers both the command pane
			// and the list.
			this.ShowRequestCloseControl(searchControl, this.panel1);
		}

		/// <summary>
		/// Keeps the menu checkmark and the installed sorter in step and then sorts. When the menu
		/// is not a ContextMenuView, only the sorter changes.
		/// </summary>
		void SetSortOrder(SortOrder sortOrder) {
			ContextMenuView contxtMenu = this.ListView.ContextMenu as ContextMenuView;
			if(contxtMenu != null) {
				contxtMenu.SetSortOrderChecked(sortOrder);
			}

			ColumnSorterBase columnSorter = this.ListView.ListViewItemSorter as ColumnSorterBase;
			if(columnSorter != null) {
				columnSorter.OrderOfSort = sortOrder;
			}

			this.ListView.Sort();
		}

		/// <summary>
		/// The sort order is stored on the active repository first, so it survives reloads and is
		/// applied again by PrepareLVContextMenu.
		/// </summary>
		void SortAscendingClicked(object sender, EventArgs e) {
			this.ActiveRepository.SortOrder = SortOrder.Ascending;
			this.SetSortOrder(SortOrder.Ascending);
		}

		void SortDescendingClicked(object sender, EventArgs e) {
			this.ActiveRepository.SortOrder = SortOrder.Descending;
			this.SetSortOrder(SortOrder.Descending);
		}

		void SetSortColumn(int columnToSort) {
			ContextMenuView contxtMenu = this.ListView.ContextMenu as ContextMenuView;
			if(contxtMenu != null) {
				contxtMenu.SetColumnChecked(columnToSort);
			}

			ColumnSorterBase columnSorter = this.ListView.ListViewItemSorter as ColumnSorterBase;
			if(columnSorter != null) {
				columnSorter.ColumnToSort = columnToSort;
			}

			this.ListView.Sort();
		}

		/// <summary>
		/// Column indexes start at zero. Columns two and three are offered only by the devices and
		/// notes menus.
		/// </summary>
		void SortColumnOneClicked(object sender, EventArgs e) {
			this.ActiveRepository.SortColumn = 0;
			this.SetSortColumn(0);
		}

		void SortColumnTwoClicked(object sender, EventArgs e) {
			this.ActiveRepository.SortColumn = 1;
			this.SetSortColumn(1);
		}

		void SortColumnThreeClicked(object sender, EventArgs e) {
			this.ActiveRepository.SortColumn = 2;
			this.SetSortColumn(2);
		}

		/// <summary>
		/// Works only when the current menu is a ContextMenuView. The view is stored on the
		/// repository, and only the view part is re-prepared, so the items are not reloaded.
		/// </summary>
		void SetView(View view) {
			ContextMenuView contxtMenu = this.ListView.ContextMenu as ContextMenuView;
			if(contxtMenu != null) {
				contxtMenu.SetViewChecked(view);
				this.ActiveRepository.View = view;
				this.PrepareUIForViewMode(new UIThreadTag(this.ActiveViewMode, UIPart.AllListViewView));
			}
		}

		void ViewDetailClicked(object sender, EventArgs e) {
			this.SetView(View.Details);
		}

		void ViewTileClicked(object sender, EventArgs e) {
			this.SetView(View.Tile);
		}

		void AddItemClicked(object sender, EventArgs e) {
			using(GroupItemForm itemForm = new GroupItemForm(Resources.addItem, true)) {
				itemForm.ShowVerificationBox = true;
				itemForm.VerificationBoxText = Resources.isFavorite;
				itemForm.UpperLabelText = Resources.lbl_name;
				itemForm.LowerLabelText = Resources.lbl_path;
				itemForm.LowestLabelText = Resources.lbl_args;

				// The item is saved only when the dialog returns OK and the path is a valid
				// executable. Its group guid is the one registered for the current base view. The
				// refresh includes the search box, so any active filter is cleared.
				if(this.ShowDialogModal(itemForm) == DialogResult.OK && itemForm.IsEnteredValueValidExeFile) {
					IRepositoryItem repositoryItem = new RepositoryItem(itemForm.UpperText, Guid.NewGuid(), RepositoryInfo.StdRepositoriesDictEG[this.ActiveViewMode], new FileInfo(itemForm.LowerText), itemForm.LowestText, itemForm.VerificationBoxValue);
					this.repositoryManager.GetBaseRepository(this.ActiveViewMode).WriteRepositoryItem(repositoryItem);
					this.PrepareUIForViewMode(new UIThreadTag(this.ActiveViewMode, UIPart.SearchBox | UIPart.AllListViewComplete));
				}
			}
		}

		void EditItemClicked(object sender, EventArgs e) {
			// Acts only with exactly one selected item. The repository item is changed in place
			// and then written back, so the list entry's Tag already reflects the edit before the
			// reload.
			if(this.ListView.SelectedItems.Count == 1) {
				ListViewItemEx item = this.ListView.SelectedItems[0] as ListViewItemEx;
				if(item != null) {
					IRepositoryItem repositoryItem = item.Tag as IRepositoryItem;
					if(repositoryItem != null) {
						using(GroupItemForm itemForm = new GroupItemForm(Resources.editItem, true)) {
							itemForm.ShowVerificationBox = true;
							itemForm.VerificationBoxText = Resources.isFavorite;
							itemForm.UpperLabelText = Resources.lbl_name;
							itemForm.LowerLabelText = Resources.lbl_path;
							itemForm.LowestLabelText = Resources.lbl_args;
							itemForm.UpperText = repositoryItem.Text;
							itemForm.LowerText = repositoryItem.ItemLink.FullName;
							itemForm.LowestText = repositoryItem.ItemLinkArguments;
							itemForm.VerificationBoxValue = repositoryItem.IsFavorite;

							if(this.ShowDialogModal(itemForm) == DialogResult.OK && itemForm.IsEnteredValueValidExeFile) {
								repositoryItem.Text = itemForm.UpperText;
								repositoryItem.ItemLink = new FileInfo(itemForm.LowerText);
								repositoryItem.ItemLinkArguments = itemForm.LowestText;
								repositoryItem.IsFavorite = itemForm.VerificationBoxValue;
								this.repositoryManager.GetBaseRepository(this.ActiveViewMode).WriteRepositoryItem(repositoryItem);
								this.PrepareUIForViewMode(new UIThreadTag(this.ActiveViewMode, UIPart.SearchBox | UIPart.AllListViewComplete));
							}
						}
					}
				}
			}
		}

		void RemoveItemClicked(object sender, EventArgs e) {
			if(this.ListView.SelectedItems.Count == 1) {
				ListViewItemEx item = this.ListView.SelectedItems[0] as ListViewItemEx;
				if(item != null) {
					using(TaskDialog taskDialog = new TaskDialog(true)) {
						taskDialog.Icon = TaskDialogStandardIcon.Shield;
						taskDialog.Caption = Resources.removeItem;
						taskDialog.InstructionText = StrHlp.FormatCC(Resources.removeItemInstruction, new object[] { this.ListView.SelectedItems[0].Text });
						taskDialog.Text = StrHlp.FormatCC(Resources.removeItemContent, new object[] { this.ListView.SelectedItems[0].Text });
						taskDialog.FooterText = Resources.removeItemWarning;
						taskDialog.FooterIcon = TaskDialogStandardIcon.Warning;
						taskDialog.StandardButtons = TaskDialogStandardButtons.Yes | TaskDialogStandardButtons.No;
						taskDialog.StartupLocation = TaskDialogStartupLocation.CenterOwner;
						taskDialog.OwnerWindowHandle = this.Handle;
						taskDialog.Cancelable = true;

						// Deletes only after an explicit Yes. Cancelling or choosing No leaves the
						// repository unchanged.
						if(this.ShowTaskDialogModal(taskDialog) == TaskDialogResult.Yes) {
							this.repositoryManager.GetBaseRepository(this.ActiveViewMode).DeleteRepositoryItem((IRepositoryItem)item.Tag);
							this.PrepareUIForViewMode(new UIThreadTag(this.ActiveViewMode, UIPart.SearchBox | UIPart.AllListViewComplete));
						}
					}
				}
			}
		}

		void AddUsrItemClicked(object sender, EventArgs e) {
			using(GroupItemForm itemForm = new GroupItemForm(Resources.addItem, true)) {
				itemForm.ShowVerificationBox = true;
				itemForm.VerificationBoxText = Resources.isFavorite;
				itemForm.UpperLabelText = Resources.lbl_name;
				itemForm.LowerLabelText = Resources.lbl_path;
				itemForm.LowestLabelText = Resources.lbl_args;

				if(this.ShowDialogModal(itemForm) == DialogResult.OK && itemForm.IsEnteredValueValidExeFile) {
					// Same flow as adding to a base view, but the item's group guid is the custom
					// repository's own guid.
					IRepositoryItem repositoryItem = new RepositoryItem(itemForm.UpperText, Guid.NewGuid(), this.UserRepoGuid, new FileInfo(itemForm.LowerText), itemForm.LowestText, itemForm.VerificationBoxValue);
					this.repositoryManager.GetCustomRepository(this.UserRepoGuid).WriteRepositoryItem(repositoryItem);
					this.PrepareUIForViewMode(new UIThreadTag(this.ActiveViewMode, UIPart.SearchBox | UIPart.AllListViewComplete));
				}
			}
		}

		void EditUsrItemClicked(object sender, EventArgs e) {
			if(this.ListView.SelectedItems.Count == 1) {
				ListViewItemEx item = this.ListView.SelectedItems[0] as ListViewItemEx;
				if(item != null) {
					IRepositoryItem repositoryItem = item.Tag as IRepositoryItem;
					if(repositoryItem != null) {
						using(GroupItemForm itemForm = new GroupItemForm(Resources.editItem, true)) {
							itemForm.ShowVerificationBox = true;
							itemForm.VerificationBoxText = Resources.isFavorite;
							itemForm.UpperLabelText = Resources.lbl_name;
							itemForm.LowerLabelText = Resources.lbl_path;
							itemForm.LowestLabelText = Resources.lbl_args;
							itemForm.UpperText = repositoryItem.Text;
							itemForm.LowerText = repositoryItem.ItemLink.FullName;
							itemForm.LowestText = repositoryItem.ItemLinkArguments;
							itemForm.VerificationBoxValue = repositoryItem.IsFavorite;

							if(this.ShowDialogModal(itemForm) == DialogResult.OK && itemForm.IsEnteredValueValidExeFile) {
								repositoryItem.Text = itemForm.UpperText;
								repositoryItem.ItemLink = new FileInfo(itemForm.LowerText);
								repositoryItem.ItemLinkArguments = itemForm.LowestText;
								repositoryItem.IsFavorite = itemForm.VerificationBoxValue;
								this.repositoryManager.GetCustomRepository(this.UserRepoGuid).WriteRepositoryItem(repositoryItem);
								this.PrepareUIForViewMode(new UIThreadTag(this.ActiveViewMode, UIPart.SearchBox | UIPart.AllListViewComplete));
							}
						}
					}
				}
			}
		}

		void RemoveUsrItemClicked(object sender, EventArgs e) {
			if(this.ListView.SelectedItems.Count == 1) {
				ListViewItemEx item = this.ListView.SelectedItems[0] as ListViewItemEx;
				if(item != null) {
					using(TaskDialog taskDialog = new TaskDialog(true)) {
						taskDialog.Icon = TaskDialogStandardIcon.Shield;
						taskDialog.Caption = Resources.removeItem;
						taskDialog.InstructionText = StrHlp.FormatCC(Resources.removeItemInstruction, new object[] { this.ListView.SelectedItems[0].Text });
						taskDialog.Text = StrHlp.FormatCC(Resources.removeItemContent, new object[] { this.ListView.SelectedItems[0].Text });
						taskDialog.FooterText = Resources.removeItemWarning;
						taskDialog.FooterIcon = TaskDialogStandardIcon.Warning;
						taskDialog.StandardButtons = TaskDialogStandardButtons.Yes | TaskDialogStandardButtons.No;
						taskDialog.StartupLocation = TaskDialogStartupLocation.CenterOwner;
						taskDialog.OwnerWindowHandle = this.Handle;
						taskDialog.Cancelable = true;

						if(this.ShowTaskDialogModal(taskDialog) == TaskDialogResult.Yes) {
							this.repositoryManager.GetCustomRepository(this.UserRepoGuid).DeleteRepositoryItem((IRepositoryItem)item.Tag);
							this.PrepareUIForViewMode(new UIThreadTag(this.ActiveViewMode, UIPart.SearchBox | UIPart.AllListViewComplete));
						}
					}
				}
			}
		}

		void AddFeedItemClicked(object sender, EventArgs e) {
			using(GroupItemForm itemForm = new GroupItemForm(Resources.addFeed, false)) {
				itemForm.UpperLabelText = Resources.lbl_name;
				itemForm.LowerLabelText = Resources.lbl_url;

				// A feed needs only a name and a URL. It is saved when the URL is valid.
				if(this.ShowDialogModal(itemForm) == DialogResult.OK && itemForm.IsEnteredValueValidUri) {
					this.repositoryManager.GetBaseRepository(Repository.Feeds).WriteRepositoryItem(new RepositoryItem(itemForm.UpperText, new Uri(itemForm.LowerText)));
					this.PrepareUIForViewMode(new UIThreadTag(this.ActiveViewMode, UIPart.SearchBox | UIPart.AllListViewComplete));
				}
			}
		}

		void EditFeedItemClicked(object sender, EventArgs e) {
			if(this.ListView.SelectedItems.Count == 1) {
				ListViewItemEx item = this.ListView.SelectedItems[0] as ListViewItemEx;
				if(item != null) {
					// The feed itself is stored in the group's Tag by FeedsWorkerDoWork, so any
					// item of a feed edits that feed. The reload passes true, which forces the
					// feed items to be read again.
					RepositoryItem feedItem = item.Group.Tag as RepositoryItem;
					if(feedItem != null) {
						using(GroupItemForm itemForm = new GroupItemForm(Resources.editFeed, false)) {
							itemForm.UpperLabelText = Resources.lbl_name;
							itemForm.LowerLabelText = Resources.lbl_url;
							itemForm.UpperText = item.Group.Header;
							itemForm.LowerText = feedItem.ItemUri.ToString();

							if(this.ShowDialogModal(itemForm) == DialogResult.OK && itemForm.IsEnteredValueValidUri) {
								feedItem.Text = itemForm.UpperText;
								feedItem.ItemUri = new Uri(itemForm.LowerText);
								this.repositoryManager.GetBaseRepository(Repository.Feeds).WriteRepositoryItem(feedItem);
								this.PrepareUIForViewMode(new UIThreadTag(this.ActiveViewMode, UIPart.SearchBox | UIPart.AllListViewComplete, true));
							}
						}
					}
				}
			}
		}

		void RemoveFeedItemClicked(object sender, EventArgs e) {
			if(this.ListView.SelectedItems.Count == 1) {
				ListViewItemEx item = this.ListView.SelectedItems[0] as ListViewItemEx;
				if(item != null) {
					// Removing works on the whole feed behind the selected item's group, not on
					// the single entry.
					RepositoryItem feedItem = item.Group.Tag as RepositoryItem;
					if(feedItem != null) {
						using(TaskDialog taskDialog = new TaskDialog(true)) {
							taskDialog.Icon = TaskDialogStandardIcon.Shield;
							taskDialog.Caption = Resources.removeFeed;
							taskDialog.InstructionText = StrHlp.FormatCC(Resources.removeItemInstruction, new object[] { this.ListView.SelectedItems[0].Group.Header });
							taskDialog.Text = StrHlp.FormatCC(Resources.removeItemContent, new object[] { this.ListView.SelectedItems[0].Group.Header });
							taskDialog.FooterText = Resources.removeItemWarning;
							taskDialog.FooterIcon = TaskDialogStandardIcon.Warning;
							taskDialog.StandardButtons = TaskDialogStandardButtons.Yes | TaskDialogStandardButtons.No;
							taskDialog.StartupLocation = TaskDialogStartupLocation.CenterOwner;
							taskDialog.OwnerWindowHandle = this.Handle;
							taskDialog.Cancelable = true;

							if(this.ShowTaskDialogModal(taskDialog) == TaskDialogResult.Yes) {
								this.repositoryManager.GetBaseRepository(Repository.Feeds).DeleteRepositoryItem(feedItem);
								this.PrepareUIForViewMode(new UIThreadTag(this.ActiveViewMode, UIPart.SearchBox | UIPart.AllListViewComplete));
							}
						}
					}
				}
			}
		}

		void RefreshFeedsClicked(object sender, EventArgs e) {
			// Reloads the list with forced reading of feed items. The search box part is not
			// requested.
			this.PrepareUIForViewMode(new UIThreadTag(this.ActiveViewMode, UIPart.AllListViewComplete, true));
		}

		void AddNoteItemClicked(object sender, EventArgs e) {
			NoteControl noteControl = new NoteControl(Resources.editNote);
			noteControl.RequestClose += (s, ea) => {
				NoteControl closeControl = ea.CloseControl as NoteControl;
				if(closeControl != null) {
					if(ea.CloseResult == DialogResult.OK) {
						// A new note gets a new guid and the same timestamp for both its created
						// and modified time.
						this.repositoryManager.GetBaseRepository(Repository.Notes).WriteRepositoryItem(new RepositoryItemNotes(closeControl.NoteName, Guid.NewGuid(), DateTime.Now, DateTime.Now, closeControl.NoteContent));
						this.PrepareUIForViewMode(new UIThreadTag(this.ActiveViewMode, UIPart.SearchBox | UIPart.AllListViewComplete));
					}
					this.CloseRequestCloseControl(closeControl);
				}
			};
			this.ShowRequestCloseControl(noteControl, this.panel4);
		}

		/// <summary>
		/// The note's text and content are changed in place. Only its modified time is updated, and
		/// the result is written back when the panel closes with OK.
		/// </summary>
		void EditNoteItemClicked(object sender, EventArgs e) {
			if(this.ListView.SelectedItems.Count == 1) {
				ListViewItemEx item = this.ListView.SelectedItems[0] as ListViewItemEx;
				if(item != null) {
					RepositoryItemNotes repositoryItem = item.Tag as RepositoryItemNotes;
					if(repositoryItem != null) {
						NoteControl noteControl = new NoteControl(Resources.editNote);
						noteControl.NoteName = repositoryItem.Text;
						noteControl.NoteContent = repositoryItem.Content;
						noteControl.RequestClose += (s, ea) => {
							NoteControl closeControl = ea.CloseControl as NoteControl;
							if(closeControl != null) {
								if(ea.CloseResult == DialogResult.OK) {
									repositoryItem.Text = closeControl.NoteName;
									repositoryItem.Content = closeControl.NoteContent;
									repositoryItem.ModifiedTime = DateTime.Now;
									this.repositoryManager.GetBaseRepository(Repository.Notes).WriteRepositoryItem(repositoryItem);
									this.PrepareUIForViewMode(new UIThreadTag(this.ActiveViewMode, UIPart.SearchBox | UIPart.AllListViewComplete));
								}
								this.CloseRequestCloseControl(closeControl);
							}
						};
						this.ShowRequestCloseControl(noteControl, this.panel4);
					}
				}
			}
		}

		void RemoveNoteItemClicked(object sender, EventArgs e) {
			if(this.ListView.SelectedItems.Count == 1) {
				ListViewItemEx item = this.ListView.SelectedItems[0] as ListViewItemEx;
				if(item != null) {
					using(TaskDialog taskDialog = new TaskDialog(true)) {
						taskDialog.Icon = TaskDialogStandardIcon.Shield;
						taskDialog.Caption = Resources.removeNote;
						taskDialog.InstructionText = StrHlp.FormatCC(Resources.removeItemInstruction, new object[] { this.ListView.SelectedItems[0].Text });
						taskDialog.Text = StrHlp.FormatCC(Resources.removeItemContent, new object[] { this.ListView.SelectedItems[0].Text });
						taskDialog.FooterText = Resources.removeItemWarning;
						taskDialog.FooterIcon = TaskDialogStandardIcon.Warning;
						taskDialog.StandardButtons = TaskDialogStandardButtons.Yes | TaskDialogStandardButtons.No;
						taskDialog.StartupLocation = TaskDialogStartupLocation.CenterOwner;
						taskDialog.OwnerWindowHandle = this.Handle;
						taskDialog.Cancelable = true;

						if(this.ShowTaskDialogModal(taskDialog) == TaskDialogResult.Yes) {
							this.repositoryManager.GetBaseRepository(Repository.Notes).DeleteRepositoryItem((IRepositoryItem)item.Tag);
							this.PrepareUIForViewMode(new UIThreadTag(this.ActiveViewMode, UIPart.SearchBox | UIPart.AllListViewComplete));
						}
					}
				}
			}
		}

		/// <summary>
		/// Clicking the sorted column flips the order, and clicking another column sorts it
		/// ascending. Unlike the menu handlers, this does not store the choice on the repository,
		/// so the next reload restores the stored sort.
		/// </summary>
		void ListViewColumnClick(object sender, ColumnClickEventArgs e) {
			ColumnSorterBase columnSorter = this.ListView.ListViewItemSorter as ColumnSorterBase;
			if(columnSorter != null) {
				if(e.Column == columnSorter.ColumnToSort) {
					if(columnSorter.OrderOfSort == SortOrder.Ascending) {
						columnSorter.OrderOfSort = SortOrder.Descending;
					}
					else {
						columnSorter.OrderOfSort = SortOrder.Ascending;
					}
				}
				else {
					columnSorter.ColumnToSort = e.Column;
					columnSorter.OrderOfSort = SortOrder.Ascending;
				}
				this.ListView.Sort();
			}
		}

		void ListViewItemCheck(object sender, ItemCheckEventArgs e) {
			// Setting the new value to the current one cancels every check change, so check boxes
			// cannot be toggled by the user.
			e.NewValue = e.CurrentValue;
		}

		void ListViewKeyUp(object sender, KeyEventArgs e) {
			// Enter runs the single selected item. Alt+Enter opens the shell properties of the
			// item's linked file, if it has one.
			if(e.KeyCode == Keys.Return && e.Modifiers == Keys.None) {
				if(this.ListView.SelectedItems.Count == 1) {
					ListViewItemEx item = this.ListView.SelectedItems[0] as ListViewItemEx;
					if(item != null) {
						this.ExecuteItem(item);
						e.Handled = true;
						return;
					}
				}
			}
			else if(e.KeyCode == Keys.Return && e.Modifiers == Keys.Alt && this.ListView.SelectedItems.Count == 1) {
				ListViewItemEx item = this.ListView.SelectedItems[0] as ListViewItemEx;
				if(item != null) {
					IRepositoryItem repositoryItem = item.Tag as IRepositoryItem;
					if(repositoryItem != null && repositoryItem.ItemLink != null) {
						ShellObjectHelper.ShowFileProperties(repositoryItem.ItemLink.FullName);
						e.Handled = true;
					}
				}
			}
		}

		void ListViewMouseDoubleClick(object sender, MouseEventArgs e) {
			ListViewItemEx item = this.ListView.GetItemAt(e.X, e.Y) as ListViewItemEx;
			if(item != null) {
				this.ExecuteItem(item);
			}
		}

		/// <summary>
		/// Devices open in Explorer, found under SystemRoot, with the /e, switch. Feeds start their
		/// URI only when it is absolute and uses http or https. Notes open the editor for the
		/// current selection rather than for the passed item. Other views run the link with its
		/// arguments. Only a Win32Exception from starting the process is caught and shown.
		/// </summary>
		void ExecuteItem(ListViewItemEx item) {
			try {
				Process process = new Process();
				process.StartInfo.Domain = String.Empty;
				process.StartInfo.UserName = String.Empty;
				process.StartInfo.Password = null;
				process.StartInfo.LoadUserProfile = false;
				process.StartInfo.StandardErrorEncoding = null;
				process.StartInfo.StandardOutputEncoding = null;
				process.SynchronizingObject = this;

				switch(this.ActiveViewMode) {
				case Repository.Devices: {
						IRepositoryItem deviceItem = item.Tag as IRepositoryItem;
						if(deviceItem != null) {
							process.StartInfo.FileName = String.Concat(Environment.GetEnvironmentVariable("SystemRoot"), "\\", "explorer.exe");
							process.StartInfo.Arguments = "/e," + deviceItem.ItemLink.FullName;
							process.Start();
						}
					}
					break;
				case Repository.Feeds: {
						IRepositoryItem feedItem = item.Tag as IRepositoryItem;
						if(feedItem != null && feedItem.ItemUri != null && feedItem.ItemUri.IsAbsoluteUri &&
							(feedItem.ItemUri.Scheme == Uri.UriSchemeHttp || feedItem.ItemUri.Scheme == Uri.UriSchemeHttps)) {
							process.StartInfo.FileName = feedItem.ItemUri.ToString();
							process.Start();
						}
					}
					break;
				case Repository.Notes:
					this.EditNoteItemClicked(null, null);
					break;
				default: {
						IRepositoryItem repositoryItem = item.Tag as IRepositoryItem;
						if(repositoryItem != null) {
							process.StartInfo.FileName = repositoryItem.ItemLink.FullName;
							process.StartInfo.Arguments = repositoryItem.ItemLinkArguments;
							process.Start();
						}
					}
					break;
				}
			}
			catch(Win32Exception) {
				using(TaskDialog taskDialog = new TaskDialog(true)) {
					taskDialog.Icon = TaskDialogStandardIcon.Error;
					taskDialog.Caption = Resources.procStartErrorMessageCaption;
					taskDialog.InstructionText = StrHlp.FormatCC(Resources.procStartErrorMessageInstruction, new object[] { item.Text });

					// For feeds the error shows the feed's group header. Otherwise it shows the
					// linked file path.
					if(this.ActiveViewMode == Repository.Feeds) {
						taskDialog.Text = StrHlp.FormatCC(Resources.procStartErrorMessageText, new object[] { item.Group.Header });
					}
					else {
						IRepositoryItem repositoryItem = item.Tag as IRepositoryItem;
						if(repositoryItem != null) {
							taskDialog.Text = StrHlp.FormatCC(Resources.procStartErrorMessageText, new object[] { repositoryItem.ItemLink.FullName });
						}
					}

					taskDialog.FooterText = Resources.procStartErrorMessageFooter;
					taskDialog.FooterIcon = TaskDialogStandardIcon.Error;
					taskDialog.StandardButtons = TaskDialogStandardButtons.Ok;
					taskDialog.StartupLocation = TaskDialogStartupLocation.CenterOwner;
					taskDialog.OwnerWindowHandle = this.Handle;
					taskDialog.Cancelable = true;

					this.ShowTaskDialogModal(taskDialog);
				}
			}
		}

		void ListViewDragEnter(object sender, DragEventArgs e) {
			// Adding by drag and drop is refused in views that store no program items.
			switch(this.ActiveViewMode) {
			case Repository.Favorites:
			case Repository.Devices:
			case Repository.SpecialFolders:
			case Repository.WinTools:
			case Repository.Feeds:
			case Repository.Notes:
				return;
			}

			// Only a single file whose extension is .exe or .lnk, compared case-insensitively, is
			// accepted as a link. For example, "app.EXE" upper-cases to ".EXE" and matches.
			// Several files, or any other type, are refused.
			if(e.Data.GetDataPresent(DataFormats.FileDrop)) {
				string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);

				if(files.Length == 1 && Path.GetExtension(files[0]).ToUpperInvariant() == ".exe".ToUpperInvariant()) {
					e.Effect = DragDropEffects.Link;
					return;
				}

				if(files.Length == 1 && Path.GetExtension(files[0]).ToUpperInvariant() == ".lnk".ToUpperInvariant()) {
					e.Effect = DragDropEffects.Link;
					return;
				}

				e.Effect = DragDropEffects.None;
			}
		}

		/// <summary>
		/// Repeats the mode check from DragEnter. A shortcut is resolved to its target, and the add
		/// form opens prefilled with that path. The item is stored under the custom repository's
		/// guid or under the base view's registered guid.
		/// </summary>
		void ListViewDragDrop(object sender, DragEventArgs e) {
			switch(this.ActiveViewMode) {
			case Repository.Favorites:
			case Repository.Devices:
			case Repository.SpecialFolders:
			case Repository.WinTools:
			case Repository.Feeds:
			case Repository.Notes:
				return;
			}

			if(e.Data.GetDataPresent(DataFormats.FileDrop)) {
				this.SetToForeground();

				string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
				string filePath;

				if(files.Length == 1 && Path.GetExtension(files[0]).ToUpperInvariant() == ".lnk".ToUpperInvariant()) {
					filePath = ShellObjectHelper.GetTargetLocationFromLnk(files[0]);
				}
				else {
					filePath = files[0];
				}

				using(GroupItemForm itemForm = new GroupItemForm(Resources.addItem, true)) {
					itemForm.ShowVerificationBox = true;
					itemForm.VerificationBoxText = Resources.isFavorite;
					itemForm.UpperLabelText = Resources.lbl_name;
					itemForm.LowerLabelText = Resources.lbl_path;
					itemForm.LowestLabelText = Resources.lbl_args;
					itemForm.UpperText = String.Empty;
					itemForm.LowerText = filePath;
					itemForm.LowestText = String.Empty;
					itemForm.VerificationBoxValue = false;

					if(this.ShowDialogModal(itemForm) == DialogResult.OK && itemForm.IsEnteredValueValidExeFile) {
						if(this.ActiveViewMode == Repository.Custom) {
							this.ActiveRepository.WriteRepositoryItem(new RepositoryItem(itemForm.UpperText, Guid.NewGuid(), this.UserRepoGuid, new FileInfo(itemForm.LowerText), itemForm.LowestText, itemForm.VerificationBoxValue));
						}
						else {
							this.ActiveRepository.WriteRepositoryItem(new RepositoryItem(itemForm.UpperText, Guid.NewGuid(), RepositoryInfo.StdRepositoriesDictEG[this.ActiveViewMode], new FileInfo(itemForm.LowerText), itemForm.LowestText, itemForm.VerificationBoxValue));
						}
						this.PrepareUIForViewMode(new UIThreadTag(this.ActiveViewMode, UIPart.SearchBox | UIPart.AllListViewComplete));
					}
				}
			}
		}

		/// <summary>
		/// The first keystroke snapshots clones of the items, group by group. Later keystrokes
		/// reuse that snapshot. Only the list parts are re-prepared, so the snapshot survives until
		/// the text is empty, at which point PrepareListView restores everything and drops it.
		/// </summary>
		void SearchBoxTextChanged(object sender, EventArgs e) {
			if(this.UnfilteredItems == null) {
				int index = 0;
				this.UnfilteredItems = new ListViewItemEx[this.ListView.Items.Count];

				foreach(ListViewGroup group in this.ListView.Groups) {
					foreach(ListViewItemEx item in this.ListView.Items) {
						if(item.Group == group) {
							this.UnfilteredItems[index] = (ListViewItemEx)item.Clone();
							index++;
						}
					}
				}
			}

			this.IsActiveViewModeFiltered = this.SearchBox.Text.Length != 0;
			this.PrepareUIForViewMode(new UIThreadTag(this.ActiveViewMode, UIPart.AllListViewComplete));
		}
	}
}
