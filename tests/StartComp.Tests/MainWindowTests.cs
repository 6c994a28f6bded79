/*
 * Drives the main window through the handlers that the user's clicks, keys and window messages
 * reach, then checks the list, the side panel and what is stored afterwards. Each test builds a
 * fresh SCMainForm with Start, which waits until the list has columns, and Dispose closes it after
 * the test. Open clicks a command link by its text and waits until the list's first column header
 * carries that name, so later steps see the chosen collection. Values the window must pick up are
 * written to the configuration or the repositories before Start.
 */
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using StartComp.Controls;
using StartComp.Data;
using StartComp.Data.Base;
using StartComp.Data.Repositories;
using StartComp.Data.RepositoryItems;
using StartComp.Forms;
using StartComp.UserControls;
using StartComp.UserInterface;
using Xunit;

namespace StartComp.Tests
{
    /// <summary>
    /// The started main window, driven as the user drives it.
    /// </summary>
    public class MainWindowTests : RegistryTest, IDisposable
    {
        /// <summary>
        /// Set by Start and closed by Dispose; null when a test never starts the window.
        /// </summary>
        SCMainForm form;

        ListView List { get { return ((SearchListView)Ui.Get(form, "searchListView")).ListView; } }

        string[] Shown { get { return List.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray(); } }

        void Start()
        {
            form = new SCMainForm();
            form.Show();
            // Waiting for columns keeps a test from reading the list before its first collection
            // is loaded.
            Ui.WaitFor(() => List.Columns.Count > 0);
        }

        void Open(string collection)
        {
            // Single throws if no link, or more than one, has that text, so a hidden or duplicated
            // collection fails the test here.
            var link = ((CommandPane)Ui.Get(form, "commandPane")).Controls.OfType<CommandLink>().Single(l => l.Text == collection);
            Ui.Call(link, "OnClick", EventArgs.Empty);
            // The header check tells the new collection apart from the one shown before, since
            // both have columns.
            Ui.WaitFor(() => List.Columns.Count > 0 && List.Columns[0].Text == collection);
        }

        public void Dispose()
        {
            if (form != null) form.Close();
        }

        [Fact]
        public void StartsAtTheConfiguredCornerWithFavorites()
        {
            // The stored monitor has since been unplugged: the window goes to the first one.
            new SCConfiguration(640, 480) { ScreenToShow = Screen.AllScreens.Length }.WriteConfiguration();
            Start();
            Rectangle area = Screen.AllScreens[0].WorkingArea;
            // The default anchor is bottom right with a 5-pixel gap from the edges: on a 1920×1040
            // work area at the origin, a 640×480 window sits at (1275, 555).
            Assert.Equal(new Point(area.Right - 640 - 5, area.Bottom - 480 - 5), form.Location);
            Assert.Equal("Favorites", List.Columns[0].Text);
        }

        [Fact]
        public void CenterAnchorPlacesTheWindowInTheMiddleOfTheWorkArea()
        {
            new SCConfiguration(640, 480) { Width = 700, Height = 500, WindowAnchor = WindowAnchor.Center }.WriteConfiguration();
            Start();
            Rectangle area = Screen.AllScreens[0].WorkingArea;
            // On a 1920×1040 work area at the origin, the 700×500 window lands at (610, 270).
            Assert.Equal(new Point(area.X + (area.Width - 700) / 2, area.Y + (area.Height - 500) / 2), form.Location);
        }

        [Fact]
        public void EachBuiltInCollectionOpensFromTheCommandPane()
        {
            Start();
            // Opening every built-in collection in turn checks that each link exists exactly once
            // and that each switch completes.
            foreach (string collection in new[] { "Devices", "Special Folders", "Windows Tools", "Feeds", "Notes", "Utilities", "Office", "Favorites" })
            {
                Open(collection);
            }
            Open("Windows Tools");
            Assert.Contains(Properties.Resources.winToolsDisplay, Shown);
        }

        /// <summary>
        /// Stores a custom group with one item per given name, each pointing at a new empty
        /// temporary file, and saves it through a RepositoryManager so that a window started
        /// afterwards lists it.
        /// </summary>
        static RepositoryCustom OwnGroup(string name, params string[] items)
        {
            var group = new RepositoryCustom(Guid.NewGuid()) { Name = name };
            foreach (string item in items)
            {
                group.WriteRepositoryItem(new RepositoryItem(item, Guid.NewGuid(), group.RepositoryGuid, new FileInfo(Path.GetTempFileName()), "", false));
            }
            var manager = new RepositoryManager();
            manager.CustomRepositories[group.RepositoryGuid] = group;
            manager.SaveRepositories();
            return group;
        }

        [Fact]
        public void SearchBoxFiltersTheListOnEveryChangeAndAnEditShowsTheWholeList()
        {
            OwnGroup("Office tools", "Excel", "Word");
            Start();
            Open("Office tools");
            SearchBox search = ((SearchListView)Ui.Get(form, "searchListView")).SearchBox;

            search.Text = "e";
            // Excel holds an e and Word does not, so one row is left.
            Ui.WaitFor(() => Shown.SequenceEqual(new[] { "Excel" }));
            search.Text = "";
            Ui.WaitFor(() => Shown.Length == 2);
            search.Text = "w";
            // Word matches w although its W is upper case, so filtering ignores case.
            Ui.WaitFor(() => Shown.SequenceEqual(new[] { "Word" }));
            // The answer is registered before the call that opens the item form; it fills in the
            // form and confirms with OK.
            Ui.Answer(f => f is GroupItemForm, f =>
            {
                var item = (GroupItemForm)f;
                item.UpperText = "Writer";
                item.LowerText = Path.GetTempFileName();
                item.DialogResult = DialogResult.OK;
            });
            Ui.Call(form, "AddUsrItemClicked", form, EventArgs.Empty);
            // Three rows means Excel is back as well, so adding an item cleared the filter rather
            // than just matching Writer against w.
            Ui.WaitFor(() => Shown.Length == 3 && search.Text == "");
        }

        [Fact]
        public void ItemAddedAsFavoriteIsFoundUnderFavorites()
        {
            string program = Path.GetTempFileName();
            Start();
            Open("Utilities");
            Ui.Answer(f => f is GroupItemForm, f =>
            {
                var item = (GroupItemForm)f;
                item.UpperText = "Tool";
                item.LowerText = program;
                // With the verification box checked, the item is expected under Favorites as well
                // as in Utilities.
                item.VerificationBoxValue = true;
                item.DialogResult = DialogResult.OK;
            });
            Ui.Call(form, "AddItemClicked", form, EventArgs.Empty);
            Ui.WaitFor(() => Shown.Contains("Tool"));

            Open("Favorites");
            Ui.WaitFor(() => Shown.Contains("Tool"));
        }

        [Fact]
        public void DroppedProgramIsTakenOnlyWhereProgramsAreStored()
        {
            // Only the extension is changed: the path ends in .exe, but no file is created under
            // that name.
            string program = Path.ChangeExtension(Path.GetTempFileName(), ".exe");
            Start();
            foreach (string collection in new[] { "Notes", "Special Folders", "Utilities" })
            {
                Open(collection);
                // The drop carries one file path, with no keys held and every effect allowed; the
                // handler decides the effect.
                var drag = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { program }), 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
                Ui.Call(form, "ListViewDragEnter", List, drag);
                // Only Utilities accepts the program, with a link effect; Notes and Special
                // Folders refuse it.
                Assert.Equal(collection == "Utilities" ? DragDropEffects.Link : DragDropEffects.None, drag.Effect);
            }
        }

        [Fact]
        public void SortAndViewMenuOrderTheListAndAreRemembered()
        {
            OwnGroup("Letters", "b", "a", "c");
            Start();
            Open("Letters");
            // Items stored as b, a, c show in ascending order when the group opens.
            Ui.WaitFor(() => Shown.SequenceEqual(new[] { "a", "b", "c" }));

            Ui.Call(form, "SortDescendingClicked", form, EventArgs.Empty);
            Assert.Equal(new[] { "c", "b", "a" }, Shown);
            Ui.Call(form, "ViewTileClicked", form, EventArgs.Empty);
            // The rebuild sets the tiles' size last, then gives the cursor back.
            Ui.WaitFor(() => List.View == View.Tile && List.TileSize.Height == 38 && form.Cursor == Cursors.Default);
            // A click on the first column header switches back to ascending order.
            Ui.Call(form, "ListViewColumnClick", List, new ColumnClickEventArgs(0));
            Assert.Equal(new[] { "a", "b", "c" }, Shown);
            // A tile list whose tile width was never set shows one tile per row.
            var unsized = new ListViewEx { View = View.Tile, TileHeight = 38 };
            unsized.RefreshListView();
            // The tile width is the list width less 4 pixels and a scroll bar: a 300-pixel list
            // with a 17-pixel scroll bar gets 279-pixel tiles.
            Assert.Equal(unsized.Width - 4 - SystemInformation.VerticalScrollBarWidth, unsized.TileSize.Width);

            // Closing the window stores the group's sort order and view, which are read back
            // through a new manager.
            form.Close();
            var group = new RepositoryManager().CustomRepositories.Values.Single();
            Assert.Equal(SortOrder.Descending, group.SortOrder);
            Assert.Equal(View.Tile, group.View);
        }

        [Fact]
        public void NotesAreAddedEditedAndRemoved()
        {
            Start();
            Open("Notes");
            Ui.Call(form, "AddNoteItemClicked", form, EventArgs.Empty);
            // The note editor is looked up in panel4, including nested controls; Single requires
            // exactly one open note.
            var note = form.Controls.Find("panel4", true)[0].Controls.OfType<NoteControl>().Single();
            note.NoteName = "Shopping";
            note.NoteContent = "milk";
            // Confirming through the footer handler adds the note, and its name then shows as the
            // only row.
            Ui.Call(note, "FooterRightLeftClicked", note, EventArgs.Empty);
            Ui.WaitFor(() => Shown.SequenceEqual(new[] { "Shopping" }));

            List.Items[0].Selected = true;
            // Editing needs a selected row; the editor opened for it shows the stored content.
            Ui.Call(form, "EditNoteItemClicked", form, EventArgs.Empty);
            note = form.Controls.Find("panel4", true)[0].Controls.OfType<NoteControl>().Single();
            Assert.Equal("milk", note.NoteContent);
            note.NoteName = "Groceries";
            Ui.Call(note, "FooterRightLeftClicked", note, EventArgs.Empty);
            Ui.WaitFor(() => Shown.SequenceEqual(new[] { "Groceries" }));

            List.Items[0].Selected = true;
            // The Yes answer to the remove prompt is set up before the handler that asks it.
            Ui.Press(Properties.Resources.removeNote, "&Yes");
            Ui.Call(form, "RemoveNoteItemClicked", form, EventArgs.Empty);
            Ui.WaitFor(() => Shown.Length == 0);
        }

        [Fact]
        public void FeedAddedOrGivenAnotherAddressShowsItsEntries()
        {
            string rss = Path.GetTempFileName(), rss2 = Path.GetTempFileName();
            // A minimal RSS 2.0 document with one item, read through a file URI so that no network
            // is needed.
            File.WriteAllText(rss, "<?xml version=\"1.0\"?><rss version=\"2.0\"><channel><title>t</title><link>http://localhost/</link><description>d</description>"
                + "<item><title>Entry</title><link>http://localhost/1</link></item></channel></rss>");
            Start();
            Open("Feeds");
            Ui.Answer(f => f is GroupItemForm, f =>
            {
                var item = (GroupItemForm)f;
                item.UpperText = "News";
                item.LowerText = new Uri(rss).AbsoluteUri;
                item.DialogResult = DialogResult.OK;
            });
            Ui.Call(form, "AddFeedItemClicked", form, EventArgs.Empty);
            Ui.WaitFor(() => Shown.SequenceEqual(new[] { "Entry" }));
            Assert.Equal("News", List.Items[0].Group.Header);

            // The second feed differs only in its entry title, so a list showing Other proves that
            // the new address is read.
            File.WriteAllText(rss2, File.ReadAllText(rss).Replace("Entry", "Other"));
            List.Items[0].Selected = true;
            Ui.Answer(f => f is GroupItemForm, f =>
            {
                ((GroupItemForm)f).LowerText = new Uri(rss2).AbsoluteUri;
                f.DialogResult = DialogResult.OK;
            });
            Ui.Call(form, "EditFeedItemClicked", form, EventArgs.Empty);
            Ui.WaitFor(() => Shown.SequenceEqual(new[] { "Other" }));
        }

        [Fact]
        public void DevicesShowFreeAndTotalSize()
        {
            Start();
            Open("Devices");
            // The first row whose text contains a slash is the one checked.
            ListViewItem root = List.Items.Cast<ListViewItem>().First(i => i.Text.Contains("/"));
            // Free and total size are whole numbers with a unit from bytes to gigabytes, such as
            // 512 MB.
            Assert.Matches(@"^\d+ (B|KB|MB|GB)$", root.SubItems[1].Text);
            Assert.Matches(@"^\d+ (B|KB|MB|GB)$", root.SubItems[2].Text);
        }

        [Fact]
        public void SystemMenuCommandsOpenHistoryHelpInfoSettingsAndSearch()
        {
            Start();
            Control panel4 = form.Controls.Find("panel4", true)[0];
            // 0x0112 is WM_SYSCOMMAND; command 259 opens the history view in panel4, and its
            // footer handler closes it again.
            Ui.Send(form, 0x0112, 259);
            var history = panel4.Controls.OfType<HistoryControl>().Single();
            Ui.Call(history, "FooterRightRightClicked", history, EventArgs.Empty);
            Assert.Empty(panel4.Controls.OfType<HistoryControl>());

            Ui.Send(form, 0x0112, 260);
            Assert.Single(panel4.Controls.OfType<SettingsControl>());
            // The list is dimmed under a snapshot of itself; the search box lies one pixel down
            // in its panel, and its snapshot still reaches the bottom row.
            var dimmed = (Control)Ui.Get(Ui.Get(form, "searchListView"), "searchBoxOverlayPanel");
            using (var shot = new Bitmap(dimmed.Width, dimmed.Height))
            {
                dimmed.DrawToBitmap(shot, new Rectangle(Point.Empty, dimmed.Size));
                // An alpha of 255 in the bottom-left pixel means the overlay snapshot is opaque
                // down to its last row.
                Assert.Equal(255, shot.GetPixel(0, dimmed.Height - 1).A);
            }
            Ui.Call(panel4.Controls.OfType<SettingsControl>().Single(), "FooterRightRightClicked", form, EventArgs.Empty);

            Ui.Send(form, 0x0112, 261);
            Assert.Single(form.Controls.Find("panel1", true)[0].Controls.OfType<SearchControl>());

            Ui.Send(form, 0x0112, 257);
            // Command 257 shows a help form, which is closed so that it does not outlive the test.
            Application.OpenForms.OfType<HelpForm>().Single(f => f.Visible).Close();

            bool infoShown = false;
            // The about form is answered by closing it; the flag shows that it was opened.
            Ui.Answer(f => f is AboutForm, f => { infoShown = true; f.Close(); });
            Ui.Send(form, 0x0112, 256);
            Assert.True(infoShown);
        }

        [Fact]
        public void HotkeyHidesAndShowsTheWindow()
        {
            Start();
            // 0x0312 is WM_HOTKEY; the same message toggles visibility, hiding the window first
            // and showing it again on the second.
            Ui.Send(form, 0x0312, 0);
            Ui.WaitFor(() => !form.Visible);
            Ui.Send(form, 0x0312, 0);
            Ui.WaitFor(() => form.Visible);
        }

        SettingsControl OpenSettings()
        {
            Ui.Send(form, 0x0112, 260);
            // Opens settings through the system command and returns the only settings view in
            // panel4.
            return form.Controls.Find("panel4", true)[0].Controls.OfType<SettingsControl>().Single();
        }

        void PressOk(SettingsControl settings)
        {
            Ui.Call(settings, "FooterRightLeftClicked", settings, EventArgs.Empty);
            Ui.WaitFor(() => List.Columns.Count > 0);
        }

        static T Child<T>(Control parent, string name) where T : Control
        {
            return (T)Ui.Get(parent, name);
        }

        [Fact]
        public void SettingsKeepTheStartCollectionAndStoreChangedValues()
        {
            var stored = new SCConfiguration(640, 480) { StartupRepository = Repository.Notes };
            stored.WriteConfiguration();
            Start();
            // The monitor the window was on is unplugged while it runs.
            ((SCConfiguration)Ui.Get(form, "configuration")).ScreenToShow = Screen.AllScreens.Length;
            SettingsControl settings = OpenSettings();
            var feeds = Child<CheckBox>(settings, "cbVisFeeds");
            // The click handler is called with the feeds box as sender and must leave it
            // unchecked; confirming then saves Feeds as hidden.
            Ui.Call(settings, "CheckBoxClicked", feeds, EventArgs.Empty);
            Assert.Equal(CheckState.Unchecked, feeds.CheckState);
            Child<MaskedTextBox>(settings, "tbAppWidth").Text = "700";
            PressOk(settings);

            var reread = new SCConfiguration(640, 480);
            Assert.Equal(Repository.Notes, reread.StartupRepository);
            Assert.Equal(700, reread.Width);
            // A screen number past the last monitor is stored as 0, the first screen.
            Assert.Equal(0, reread.ScreenToShow);
            Assert.Equal(700, form.Width);
            Assert.False(new RepositoryManager().GetBaseRepository(Repository.Feeds).IsVisible);
        }

        [Fact]
        public void OwnGroupIsCreatedNamedGivenAnIconAndHidden()
        {
            // A comma in the icon file's folder stays part of the file name.
            string iconFile = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ", icons")).FullName, "app");
            File.WriteAllText(iconFile, "");
            Start();
            SettingsControl settings = OpenSettings();
            Child<TabControl>(settings, "tabControl1").SelectedIndex = 1;
            var groups = Child<ListView>(settings, "lvUsrGroups");
            Ui.Call(settings, "AddUserGroupClicked", settings, EventArgs.Empty);
            groups.Items[0].Text = "Tools";
            groups.Items[0].Selected = true;
            // The icon chooser opens beside the settings in the same parent, where it is found
            // below.
            Ui.Call(settings, "OpenIconClicked", settings, EventArgs.Empty);
            var chooser = settings.Parent.Controls.OfType<IconChooseControl>().Single();
            Child<TextBox>(chooser, "tbIconFile").Text = iconFile;
            Child<NumericUpDown>(chooser, "nudIconIndex").Value = 2;
            Ui.Call(chooser, "FooterRightLeftClicked", chooser, EventArgs.Empty);
            Child<TextBox>(settings, "tbUsrGrpName").Text = "Tools";
            Ui.Call(settings, "SaveUserGroupClicked", settings, EventArgs.Empty);
            PressOk(settings);

            Open("Tools");
            // The stored icon link is the file path followed by a comma and the index.
            Assert.Equal(iconFile + ",2", new RepositoryManager().CustomRepositories.Values.Single().ImageLink);

            settings = OpenSettings();
            Child<TabControl>(settings, "tabControl1").SelectedIndex = 1;
            Child<ListView>(settings, "lvUsrGroups").Items[0].Selected = true;
            // Unchecking visibility and saving the group removes its link from the command pane
            // after OK.
            Child<CheckBox>(settings, "cbVisUsrGrp").Checked = false;
            Ui.Call(settings, "SaveUserGroupClicked", settings, EventArgs.Empty);
            PressOk(settings);
            Assert.DoesNotContain(((CommandPane)Ui.Get(form, "commandPane")).Controls.OfType<CommandLink>(), l => l.Text == "Tools");
        }

        [Fact]
        public void NewGroupRenamedInTheListKeepsThatName()
        {
            Start();
            SettingsControl settings = OpenSettings();
            Ui.Call(settings, "AddUserGroupClicked", settings, EventArgs.Empty);
            // Only the list row is renamed and the name box is never edited, yet the saved group
            // takes the row's text.
            Child<ListView>(settings, "lvUsrGroups").Items[0].Text = "Tools";
            PressOk(settings);
            Assert.Equal("Tools", new RepositoryManager().CustomRepositories.Values.Single().Name);
        }

        [Fact]
        public void WipeLeavesNoOwnGroupsAndDefaultVisibility()
        {
            // Nothing is stored yet: the wipe finds nothing to delete and goes on.
            SCConfiguration.Wipe();
            OwnGroup("Tools");
            var manager = new RepositoryManager();
            manager.GetBaseRepository(Repository.Games).IsVisible = false;
            manager.SaveRepositories();
            Start();
            SettingsControl settings = OpenSettings();
            // The Yes answer for the wipe prompt is set up before the handler asks it.
            Ui.Press(Properties.Resources.wipeUserAndConfiguration, "&Yes");
            Ui.Call(settings, "WipeButtonClick", settings, EventArgs.Empty);
            Ui.WaitFor(() => List.Columns.Count > 0);

            var wiped = new RepositoryManager();
            Assert.Empty(wiped.CustomRepositories);
            Assert.True(wiped.GetBaseRepository(Repository.Games).IsVisible);
        }
    }
}
