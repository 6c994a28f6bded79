/*
 * Loads the stored configuration and the repository manager's state into the designer's controls,
 * lets the user edit them, and writes them back only when OK is pressed. configData and
 * repositoryManager are the instances passed in, and OK changes them in place. Custom groups are
 * edited on copies held in the list items' Tag until OK merges them into the manager. The twelve
 * standard-group checkboxes use three states: Unchecked means hidden, Indeterminate means visible,
 * and Checked means visible and shown at startup. The size and offset validators call each other
 * and are re-run when the monitor changes. Wipe swaps both objects for fresh ones and closes with
 * OK.
 */
using Microsoft.Win32;
using Microsoft.WindowsAPICodePack.Dialogs;
using StartComp.Data;
using StartComp.Data.Base;
using StartComp.Data.Interfaces;
using StartComp.Data.Repositories;
using StartComp.Properties;
using StartComp.UserControls.Base;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace StartComp.UserControls
{
    public sealed partial class SettingsControl : RequestCloseControl
    {
        //private
        //containers
        private IRepositoryManager repositoryManager;
        /// <summary>
        /// Holds the configuration object the caller passed in, so OkButtonClicked changes the
        /// caller's instance directly. WipeButtonClick replaces this field, and repositoryManager,
        /// with new objects.
        /// </summary>
        private SCConfiguration configData;
        /// <summary>
        /// Holds the twelve standard-group boxes in the same order that GetStartupRepository and
        /// SetStartupRepository test them. CheckUncheck scans this list to demote any other Checked
        /// box.
        /// </summary>
        private List<CheckBox> stdGroupCheckBoxes = new List<CheckBox>();

        //public
        //constructors
        public SettingsControl(SCConfiguration configuration, IRepositoryManager repositoryManager)
        {
            // InitializeComponent has to run first, because every line below fills controls that
            // it creates.
            this.InitializeComponent();

            this.repositoryManager = repositoryManager;
            this.configData = configuration;

            // The numbers are written with the current culture, and OkButtonClicked reads them
            // back with int.TryParse, which also uses the current culture.
            this.tbAppHeight.Text = this.configData.Height.ToString(CultureInfo.CurrentCulture);
            this.tbAppWidth.Text = this.configData.Width.ToString(CultureInfo.CurrentCulture);
            this.tbAppVerDist.Text = this.configData.VerDistance.ToString(CultureInfo.CurrentCulture);
            this.tbAppHorDist.Text = this.configData.HorDistance.ToString(CultureInfo.CurrentCulture);

            // Adds one entry per screen with a 1-based label, so an item's index equals the
            // Screen.AllScreens index that the validators look up. For example, two screens give
            // "Monitor 1" and "Monitor 2" at indexes 0 and 1.
            for (int i = 0; i < Screen.AllScreens.Count(); i++)
            {
                this.cbMonitor.Items.Add("Monitor " + (i + 1).ToString(CultureInfo.CurrentCulture));
            }
            // A saved monitor that has since been unplugged shows the first one, as the window
            // does.
            this.cbMonitor.SelectedIndex = this.configData.ScreenToShow < this.cbMonitor.Items.Count ? this.configData.ScreenToShow : 0;
            // The handler is attached only after the initial selection, so loading the saved
            // monitor does not fire the size validators.
            this.cbMonitor.SelectedIndexChanged += this.ComboBoxMonitorSelectedIndexChanged;

            // Enum.GetValues returns values in ascending order, so the loop adds the 26 letter
            // keys and stops at the first value above Z. A saved hotkey that is not a letter
            // matches no item, and cbKey is left with no selection.
            foreach (var keys in Enum.GetValues(typeof(Keys)))
            {
                var key = (Keys)keys;
                if (key >= Keys.A && key <= Keys.Z)
                {
                    this.cbKey.Items.Add(key.ToString());
                }
                else if (key > Keys.Z)
                {
                    break;
                }
            }
            this.cbKey.SelectedItem = this.configData.HotKey.ToString();

            // The anchor combo holds enum names. OkButtonClicked turns the selected name back into
            // a value with Enum.Parse.
            foreach (var anchor in Enum.GetValues(typeof(StartComp.UserInterface.WindowAnchor)))
            {
                this.cbAnchor.Items.Add(anchor.ToString());
            }
            this.cbAnchor.SelectedItem = this.configData.WindowAnchor.ToString();

            // Both modifier lists start with every MOD name. The Enter handlers rebuild them later
            // so that neither offers the modifier already chosen in the other.
            foreach (var modifiers in Enum.GetValues(typeof(NativeMethods.MOD)))
            {
                this.cbModifier1.Items.Add(modifiers.ToString());
                this.cbModifier2.Items.Add(modifiers.ToString());
            }
            this.cbModifier1.SelectedItem = this.configData.HotKeyModifier1.ToString();
            this.cbModifier2.SelectedItem = this.configData.HotKeyModifier2.ToString();

            // Sets cbLanguage's selection to the index that SCConfiguration.GetCultureIndex
            // returns.
            this.cbLanguage.SelectedIndex = StartComp.Data.SCConfiguration.GetCultureIndex();

            // These two flags come from static SCConfiguration methods rather than from
            // configData. OkButtonClicked writes them back through the matching setters.
            this.cbAutostart.Checked = StartComp.Data.SCConfiguration.GetAutostart();
            this.cbAutoUpdate.Checked = StartComp.Data.SCConfiguration.GetCheckForUpdatesOnStart();

            this.stdGroupCheckBoxes.Add(this.cbVisFavorites);
            this.stdGroupCheckBoxes.Add(this.cbVisDevices);
            this.stdGroupCheckBoxes.Add(this.cbVisSpecialFolders);
            this.stdGroupCheckBoxes.Add(this.cbVisWinTools);
            this.stdGroupCheckBoxes.Add(this.cbVisFeeds);
            this.stdGroupCheckBoxes.Add(this.cbVisNotes);
            this.stdGroupCheckBoxes.Add(this.cbVisUtilities);
            this.stdGroupCheckBoxes.Add(this.cbVisDevelopment);
            this.stdGroupCheckBoxes.Add(this.cbVisGames);
            this.stdGroupCheckBoxes.Add(this.cbVisInternet);
            this.stdGroupCheckBoxes.Add(this.cbVisMultimedia);
            this.stdGroupCheckBoxes.Add(this.cbVisOffice);
            foreach (CheckBox cb in this.stdGroupCheckBoxes)
            {
                // AutoCheck is turned off so the control does not advance its own state on a
                // click. ThreeState allows Indeterminate, and CheckUncheck picks the next state.
                cb.AutoCheck = false;
                cb.ThreeState = true;
                cb.Click += this.CheckBoxClicked;
            }

            // Loading marks every visible group Indeterminate and every hidden group Unchecked.
            // GetStartupRepository then marks the startup group Checked.
            this.cbVisFavorites.CheckState = this.repositoryManager.BaseRepositories[Repository.Favorites].IsVisible ? CheckState.Indeterminate : CheckState.Unchecked;
            this.cbVisDevices.CheckState = this.repositoryManager.BaseRepositories[Repository.Devices].IsVisible ? CheckState.Indeterminate : CheckState.Unchecked;
            this.cbVisSpecialFolders.CheckState = this.repositoryManager.BaseRepositories[Repository.SpecialFolders].IsVisible ? CheckState.Indeterminate : CheckState.Unchecked;
            this.cbVisWinTools.CheckState = this.repositoryManager.BaseRepositories[Repository.WinTools].IsVisible ? CheckState.Indeterminate : CheckState.Unchecked;
            this.cbVisFeeds.CheckState = this.repositoryManager.BaseRepositories[Repository.Feeds].IsVisible ? CheckState.Indeterminate : CheckState.Unchecked;
            this.cbVisNotes.CheckState = this.repositoryManager.BaseRepositories[Repository.Notes].IsVisible ? CheckState.Indeterminate : CheckState.Unchecked;
            this.cbVisUtilities.CheckState = this.repositoryManager.BaseRepositories[Repository.Utilities].IsVisible ? CheckState.Indeterminate : CheckState.Unchecked;
            this.cbVisDevelopment.CheckState = this.repositoryManager.BaseRepositories[Repository.Development].IsVisible ? CheckState.Indeterminate : CheckState.Unchecked;
            this.cbVisGames.CheckState = this.repositoryManager.BaseRepositories[Repository.Games].IsVisible ? CheckState.Indeterminate : CheckState.Unchecked;
            this.cbVisInternet.CheckState = this.repositoryManager.BaseRepositories[Repository.Internet].IsVisible ? CheckState.Indeterminate : CheckState.Unchecked;
            this.cbVisMultimedia.CheckState = this.repositoryManager.BaseRepositories[Repository.Multimedia].IsVisible ? CheckState.Indeterminate : CheckState.Unchecked;
            this.cbVisOffice.CheckState = this.repositoryManager.BaseRepositories[Repository.Office].IsVisible ? CheckState.Indeterminate : CheckState.Unchecked;
            // This call must follow the visibility lines, or they would overwrite the Checked
            // mark. If the startup group is hidden, its box is still set to Checked, and OK will
            // then make that group visible.
            this.GetStartupRepository();

            // Each custom repository is copied into a new RepositoryCustom stored in its list
            // item's Tag. Edits therefore stay off the manager's entries until OkButtonClicked
            // merges them, and Cancel leaves those entries as they were.
            RepositoryCustom repo;
            foreach (Guid key in this.repositoryManager.CustomRepositories.Keys)
            {
                repo = new RepositoryCustom(key);
                repo.Name = this.repositoryManager.CustomRepositories[key].Name;
                repo.ImageLink = this.repositoryManager.CustomRepositories[key].ImageLink;
                repo.IsVisible = this.repositoryManager.CustomRepositories[key].IsVisible;
                // Items.Add returns the new item, and the copy is attached to it as its Tag.
                this.lvUsrGroups.Items.Add(new ListViewItem(repo.Name)).Tag = repo;
            }
        }

        //propertties
        public IRepositoryManager NewRepositoryManager { get { return this.repositoryManager; } }

        /// <summary>
        /// After a wipe, this and NewRepositoryManager return the replacement objects, not the ones
        /// given to the constructor.
        /// </summary>
        public SCConfiguration NewConfigData { get { return this.configData; } }

        //methods
        //buttons
        protected override void FooterLeftLeftClicked(object sender, EventArgs e)
        {
            // The left-most footer button exports the configuration.
            this.ExportButtonClick(sender, e);
        }

        protected override void FooterLeftRightClicked(object sender, EventArgs e)
        {
            // The second footer button asks before wiping all user and configuration data.
            this.WipeButtonClick(sender, e);
        }

        protected override void FooterRightLeftClicked(object sender, EventArgs e)
        {
            // The edits are applied before the close request, so the host reads updated data from
            // NewConfigData and NewRepositoryManager. Without a handler, the edits are still
            // applied but the panel stays open.
            this.OkButtonClicked(sender, e);
            if (this.RequestCloseHandler != null)
            {
                this.RequestCloseHandler.Invoke(this, new RequestCloseEventArgs(this, DialogResult.OK));
            }
        }

        protected override void FooterRightRightClicked(object sender, EventArgs e)
        {
            // Cancel writes nothing back. It only reports the close with DialogResult.Cancel.
            if (this.RequestCloseHandler != null)
            {
                this.RequestCloseHandler.Invoke(this, new RequestCloseEventArgs(this, DialogResult.Cancel));
            }
        }

        //overrides
        protected override void InitializeControlConfig()
        {
            // Builds a new config whose four footer slots are Export, Wipe, OK and Cancel,
            // matching the four Footer overrides above.
            this.ControlConfig = new RequestCloseControlConfig();

            this.ControlConfig.IsFooterLeftLeftVisible = true;
            this.ControlConfig.FooterLeftLeftText = Resources.btnExport;

            this.ControlConfig.IsFooterLeftRightVisible = true;
            this.ControlConfig.FooterLeftRightText = Resources.btnWipe;

            this.ControlConfig.IsFooterRightLeftVisible = true;
            this.ControlConfig.FooterRightLeftText = Resources.btnOk;

            this.ControlConfig.IsFooterRightRightVisible = true;
            this.ControlConfig.FooterRightRightText = Resources.btnCancel;
        }

        //private methods
        private void OkButtonClicked(object sender, EventArgs e)
        {
            // Text that does not parse becomes 0 rather than keeping the old value. For example,
            // an empty tbAppWidth saves a Width of 0.
            int curCfgInt = 0;
            this.configData.Height = int.TryParse(this.tbAppHeight.Text, out curCfgInt) ? curCfgInt : 0;
            this.configData.Width = int.TryParse(this.tbAppWidth.Text, out curCfgInt) ? curCfgInt : 0;
            this.configData.VerDistance = int.TryParse(this.tbAppVerDist.Text, out curCfgInt) ? curCfgInt : 0;
            this.configData.HorDistance = int.TryParse(this.tbAppHorDist.Text, out curCfgInt) ? curCfgInt : 0;

            this.configData.ScreenToShow = this.cbMonitor.SelectedIndex;
            // Each combo holds enum names, so parsing the selected name gives back the value that
            // was displayed.
            this.configData.WindowAnchor = (StartComp.UserInterface.WindowAnchor)Enum.Parse(typeof(StartComp.UserInterface.WindowAnchor), this.cbAnchor.SelectedItem.ToString());
            this.configData.HotKey = (Keys)Enum.Parse(typeof(Keys), this.cbKey.SelectedItem.ToString());
            this.configData.HotKeyModifier1 = (NativeMethods.MOD)Enum.Parse(typeof(NativeMethods.MOD), this.cbModifier1.SelectedItem.ToString());
            this.configData.HotKeyModifier2 = (NativeMethods.MOD)Enum.Parse(typeof(NativeMethods.MOD), this.cbModifier2.SelectedItem.ToString());

            StartComp.Data.SCConfiguration.SetCultureIndex(this.cbLanguage.SelectedIndex);
            StartComp.Data.SCConfiguration.SetAutostart(this.cbAutostart.Checked);
            StartComp.Data.SCConfiguration.SetCheckForUpdatesOnStart(this.cbAutoUpdate.Checked);

            // Both Indeterminate and Checked count as visible. Only Unchecked hides a group.
            this.repositoryManager.BaseRepositories[Repository.Favorites].IsVisible = this.cbVisFavorites.CheckState == CheckState.Unchecked ? false : true;
            this.repositoryManager.BaseRepositories[Repository.Devices].IsVisible = this.cbVisDevices.CheckState == CheckState.Unchecked ? false : true;
            this.repositoryManager.BaseRepositories[Repository.SpecialFolders].IsVisible = this.cbVisSpecialFolders.CheckState == CheckState.Unchecked ? false : true;
            this.repositoryManager.BaseRepositories[Repository.WinTools].IsVisible = this.cbVisWinTools.CheckState == CheckState.Unchecked ? false : true;
            this.repositoryManager.BaseRepositories[Repository.Feeds].IsVisible = this.cbVisFeeds.CheckState == CheckState.Unchecked ? false : true;
            this.repositoryManager.BaseRepositories[Repository.Notes].IsVisible = this.cbVisNotes.CheckState == CheckState.Unchecked ? false : true;
            this.repositoryManager.BaseRepositories[Repository.Utilities].IsVisible = this.cbVisUtilities.CheckState == CheckState.Unchecked ? false : true;
            this.repositoryManager.BaseRepositories[Repository.Development].IsVisible = this.cbVisDevelopment.CheckState == CheckState.Unchecked ? false : true;
            this.repositoryManager.BaseRepositories[Repository.Games].IsVisible = this.cbVisGames.CheckState == CheckState.Unchecked ? false : true;
            this.repositoryManager.BaseRepositories[Repository.Internet].IsVisible = this.cbVisInternet.CheckState == CheckState.Unchecked ? false : true;
            this.repositoryManager.BaseRepositories[Repository.Multimedia].IsVisible = this.cbVisMultimedia.CheckState == CheckState.Unchecked ? false : true;
            this.repositoryManager.BaseRepositories[Repository.Office].IsVisible = this.cbVisOffice.CheckState == CheckState.Unchecked ? false : true;
            // This runs after the visibility writes. It stores the first Checked box as the
            // startup repository, or Favorites if no box is Checked.
            this.SetStartupRepository();

            // Merges the list into the manager. A known guid has its entry updated, and a new guid
            // is added. The name comes from item.Text because LabelEdit lets the user rename
            // groups in the list itself. ImageLink and IsVisible come from the Tag, which
            // SaveUserGroupClicked updates.
            foreach (ListViewItem item in this.lvUsrGroups.Items)
            {
                var repo = (RepositoryCustom)item.Tag;
                if (this.repositoryManager.CustomRepositories.Keys.Contains(repo.RepositoryGuid))
                {
                    this.repositoryManager.CustomRepositories[repo.RepositoryGuid].Name = item.Text;
                    this.repositoryManager.CustomRepositories[repo.RepositoryGuid].ImageLink = repo.ImageLink;
                    this.repositoryManager.CustomRepositories[repo.RepositoryGuid].IsVisible = repo.IsVisible;
                }
                else
                {
                    repo.Name = item.Text;
                    // The Tag object itself is added, so the manager and the list item now share
                    // the same instance.
                    this.repositoryManager.CustomRepositories.Add(repo.RepositoryGuid, repo);
                }
            }

            // The second pass drops every manager entry whose guid no longer appears in the list,
            // which covers groups removed with the minus button.
            bool found = false;
            // Counts down from the last index, so the shrinking count after a Remove never leaves
            // i past the end.
            for (int i = this.repositoryManager.CustomRepositories.Keys.Count - 1 ; i >= 0; i--)
            {
                var key = this.repositoryManager.CustomRepositories.ElementAt(i).Key;
                foreach (ListViewItem item in this.lvUsrGroups.Items)
                {
                    if (key == ((RepositoryCustom)item.Tag).RepositoryGuid)
                    {
                        found = true;
                    }
                }
                if (!found)
                {
                    // The registry path is AppUserReposRegValue with the guid appended. The whole
                    // subtree is deleted before the entry leaves the manager.
                    string subKeyPath = SCRegKeyNames.AppUserReposRegValue + key;
                    Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(subKeyPath);
                    this.repositoryManager.CustomRepositories.Remove(key);
                }
                // found is reset for each key. Otherwise one match would keep every key visited
                // after it.
                found = false;
            }
        }

        private void ComboBoxMonitorSelectedIndexChanged(object sender, EventArgs e)
        {
            // Re-clamps size and offsets against the newly chosen monitor's working area, and the
            // handlers ignore their arguments. Height already chains to HorDist and Width to
            // VerDist, so those two checks run twice.
            this.TextBoxAppHeightValidating(null, null);
            this.TextBoxAppWidthValidating(null, null);

            this.TextBoxAppHorDistValidating(null, null);
            this.TextBoxAppVerDistValidating(null, null);
        }

        private void ComboBoxModifier1Enter(object sender, EventArgs e)
        {
            // When cbModifier2 holds anything other than its first item, cbModifier1 is rebuilt
            // without that name (NONE is always kept), and its earlier choice is put back. For
            // example, if cbModifier2 shows one modifier, cbModifier1 offers every other MOD name
            // plus NONE.
            if (this.cbModifier2.SelectedIndex != 0)
            {
                object savedItem = this.cbModifier1.SelectedItem;
                this.cbModifier1.Items.Clear();
                foreach (var modifiers in Enum.GetValues(typeof(NativeMethods.MOD)))
                {
                    if ((NativeMethods.MOD)modifiers == NativeMethods.MOD.NONE || modifiers.ToString() != this.cbModifier2.SelectedItem.ToString())
                    {
                        this.cbModifier1.Items.Add(modifiers.ToString());
                    }
                }
                this.cbModifier1.SelectedItem = savedItem;
            }

            // When cbModifier1 sits on its first item, it is rebuilt against cbModifier2's current
            // choice and set back to the first item.
            if (this.cbModifier1.SelectedIndex == 0)
            {
                this.cbModifier1.Items.Clear();
                foreach (var modifiers in Enum.GetValues(typeof(NativeMethods.MOD)))
                {
                    if ((NativeMethods.MOD)modifiers == NativeMethods.MOD.NONE || modifiers.ToString() != this.cbModifier2.SelectedItem.ToString())
                    {
                        this.cbModifier1.Items.Add(modifiers.ToString());
                    }
                }
                this.cbModifier1.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// This mirrors ComboBoxModifier1Enter, filtering against the modifier selected in
        /// cbModifier1.
        /// </summary>
        private void ComboBoxModifier2Enter(object sender, EventArgs e)
        {
            if (this.cbModifier1.SelectedIndex != 0)
            {
                object savedItem = this.cbModifier2.SelectedItem;
                this.cbModifier2.Items.Clear();
                foreach (var modifiers in Enum.GetValues(typeof(NativeMethods.MOD)))
                {
                    if ((NativeMethods.MOD)modifiers == NativeMethods.MOD.NONE || modifiers.ToString() != this.cbModifier1.SelectedItem.ToString())
                    {
                        this.cbModifier2.Items.Add(modifiers.ToString());
                    }
                }
                this.cbModifier2.SelectedItem = savedItem;
            }

            // As in ComboBoxModifier1Enter, a box on its first item is rebuilt and set back to
            // that first item.
            if (this.cbModifier2.SelectedIndex == 0)
            {
                this.cbModifier2.Items.Clear();
                foreach (var modifiers in Enum.GetValues(typeof(NativeMethods.MOD)))
                {
                    if ((NativeMethods.MOD)modifiers == NativeMethods.MOD.NONE || modifiers.ToString() != this.cbModifier1.SelectedItem.ToString())
                    {
                        this.cbModifier2.Items.Add(modifiers.ToString());
                    }
                }
                this.cbModifier2.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// A width below MinWidth is raised to MinWidth. Otherwise the width is kept at least 10
        /// pixels under the monitor's working width: on a 1920-wide area, 1915 becomes 1910 and
        /// 1905 stays. Text that does not parse is left unchanged. VerDist is re-checked afterwards
        /// because its limit depends on the width.
        /// </summary>
        private void TextBoxAppWidthValidating(object sender, CancelEventArgs e)
        {
            int width = 0;
            bool success = int.TryParse(this.tbAppWidth.Text, out width);
            if (success && width < this.configData.MinWidth)
            {
                this.tbAppWidth.Text = this.configData.MinWidth.ToString(CultureInfo.CurrentCulture);
            }
            else if (success)
            {
                int workingWidth = Screen.AllScreens[this.cbMonitor.SelectedIndex].WorkingArea.Width;
                if (width + 10 >= workingWidth)
                {
                    this.tbAppWidth.Text = (workingWidth - 10).ToString(CultureInfo.CurrentCulture);
                }
            }

            this.TextBoxAppVerDistValidating(null, null);
        }

        /// <summary>
        /// Works the same way as the width check, against MinHeight and the working height. On a
        /// 1040-high area, 1035 becomes 1030. HorDist is re-checked afterwards because its limit
        /// depends on the height.
        /// </summary>
        private void TextBoxAppHeightValidating(object sender, CancelEventArgs e)
        {
            int height = 0;
            bool success = int.TryParse(this.tbAppHeight.Text, out height);
            if (success && height < this.configData.MinHeight)
            {
                this.tbAppHeight.Text = this.configData.MinHeight.ToString(CultureInfo.CurrentCulture);
            }
            else if (success)
            {
                int workingHeight = Screen.AllScreens[this.cbMonitor.SelectedIndex].WorkingArea.Height;
                if (height + 10 >= workingHeight)
                {
                    this.tbAppHeight.Text = (workingHeight - 10).ToString(CultureInfo.CurrentCulture);
                }
            }

            this.TextBoxAppHorDistValidating(null, null);
        }

        /// <summary>
        /// HorDist is paired with the height: it is capped so that offset plus height plus 10 fits
        /// the working height. For example, with an area of 1040, a height of 800 and an offset of
        /// 300, the sum gives -70, so the offset becomes 230. Nothing changes if either field fails
        /// to parse.
        /// </summary>
        private void TextBoxAppHorDistValidating(object sender, CancelEventArgs e)
        {
            int tmpTop = 0;
            bool success = int.TryParse(this.tbAppHorDist.Text, out tmpTop);
            if (success)
            {
                int tmpHeight = 0;
                success = int.TryParse(this.tbAppHeight.Text, out tmpHeight);
                if (success)
                {
                    int workingHeight = Screen.AllScreens[this.cbMonitor.SelectedIndex].WorkingArea.Height;
                    if (workingHeight - tmpHeight - 10 - tmpTop < 0)
                    {
                        this.tbAppHorDist.Text = (workingHeight - tmpHeight - 10).ToString(CultureInfo.CurrentCulture);
                    }
                }
            }
        }

        /// <summary>
        /// VerDist is paired with the width in the same way. For example, with an area of 1920, a
        /// width of 1500 and an offset of 500, the sum gives -90, so the offset becomes 410.
        /// </summary>
        private void TextBoxAppVerDistValidating(object sender, CancelEventArgs e)
        {
            int tmpLeft = 0;
            bool success = int.TryParse(this.tbAppVerDist.Text, out tmpLeft);
            if (success)
            {
                int tmpWidth = 0;
                success = int.TryParse(this.tbAppWidth.Text, out tmpWidth);
                if (success)
                {
                    int workingWidth = Screen.AllScreens[this.cbMonitor.SelectedIndex].WorkingArea.Width;
                    if (workingWidth - tmpWidth - 10 - tmpLeft < 0)
                    {
                        this.tbAppVerDist.Text = (workingWidth - tmpWidth - 10).ToString(CultureInfo.CurrentCulture);
                    }
                }
            }
        }

        /// <summary>
        /// A single selection fills the editor from its Tag. No selection or several clears the
        /// editor, so stale values are not left showing.
        /// </summary>
        private void ListViewUsrGroupsSelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.lvUsrGroups.SelectedItems.Count == 1)
            {
                this.tbUsrGrpName.Text = ((RepositoryCustom)this.lvUsrGroups.SelectedItems[0].Tag).Name;
                this.cbVisUsrGrp.Checked = ((RepositoryCustom)this.lvUsrGroups.SelectedItems[0].Tag).IsVisible;
                this.tbUsrGrpIcon.Text = ((RepositoryCustom)this.lvUsrGroups.SelectedItems[0].Tag).ImageLink;
            }
            else
            {
                this.tbUsrGrpName.Text = string.Empty;
                this.cbVisUsrGrp.Checked = false;
                this.tbUsrGrpIcon.Text = string.Empty;
            }
        }

        private void AddUserGroupClicked(object sender, EventArgs e)
        {
            // The group gets a fresh guid and reaches the manager only on OK. The suffix is the
            // item count plus one, so with two groups listed the new name ends in 3.
            var newRepo = new RepositoryCustom(Guid.NewGuid());
            newRepo.Name = Resources.groupNew + (this.lvUsrGroups.Items.Count + 1).ToString(CultureInfo.CurrentCulture);
            newRepo.IsVisible = true;

            this.lvUsrGroups.Items.Add(new ListViewItem(newRepo.Name)).Tag = newRepo;
        }

        private void RemoveUserGroupClicked(object sender, EventArgs e)
        {
            if (this.lvUsrGroups.SelectedItems.Count == 1)
            {
                // The item is removed only from the list. OkButtonClicked's second pass later
                // deletes the manager entry and its registry subtree.
                this.lvUsrGroups.Items.Remove(this.lvUsrGroups.SelectedItems[0]);
            }
        }

        private void SaveUserGroupClicked(object sender, EventArgs e)
        {
            if (this.lvUsrGroups.SelectedItems.Count == 1)
            {
                // Copies the editor into the selected item's text and its Tag. The icon path comes
                // from the read-only tbUsrGrpIcon, which only selection and OpenIconClicked fill.
                this.lvUsrGroups.SelectedItems[0].Text = this.tbUsrGrpName.Text;
                var repo = (RepositoryCustom)this.lvUsrGroups.SelectedItems[0].Tag;
                repo.Name = this.tbUsrGrpName.Text;
                repo.ImageLink = this.tbUsrGrpIcon.Text;
                repo.IsVisible = this.cbVisUsrGrp.Checked;
            }
        }

        private void OpenIconClicked(object sender, EventArgs e)
        {
            if (this.lvUsrGroups.SelectedItems.Count == 1)
            {
                // The icon chooser is laid over this panel in the parent's controls and brought to
                // the front. On OK, the chosen icon is put only into tbUsrGrpIcon, so Save must be
                // clicked to store it in the group.
                var chooseIcon = new IconChooseControl();
                chooseIcon.RequestClose += (s, ea) =>
                                           {
                                               RequestCloseControl closeControl = ea.CloseControl;
                                               if (closeControl != null)
                                               {
                                                   if (ea.CloseResult == DialogResult.OK)
                                                   {
                                                       this.tbUsrGrpIcon.Text = ((IconChooseControl)closeControl).ChosenIcon;
                                                   }
                                                   closeControl.RequestClose -= (sd, rcea) => { };
                                                   // Sending the chooser to the back and disposing it
                                                   // removes the overlay and uncovers this panel again.
                                                   closeControl.SendToBack();
                                                   closeControl.Dispose();
                                               }
                                           };
                this.Parent.Controls.Add(chooseIcon);
                chooseIcon.BringToFront();
            }
        }

        private void ExportButtonClick(object sender, EventArgs e)
        {
            // Export is a static SCConfiguration call and reads none of this panel's unsaved
            // edits.
            SCConfiguration.Export();
        }

        private void WipeButtonClick(object sender, EventArgs e)
        {
            using (TaskDialog dialog = new TaskDialog(true))
            {
                dialog.Icon = TaskDialogStandardIcon.Shield;
                dialog.Caption = Resources.wipeUserAndConfiguration;
                dialog.InstructionText = Resources.wipeUserAndConfigurationDataInstruction;
                dialog.Text = Resources.wipeUserAndConfigurationDataContent;
                dialog.FooterText = Resources.removeItemWarning;
                dialog.FooterIcon = TaskDialogStandardIcon.Warning;
                dialog.StandardButtons = TaskDialogStandardButtons.Yes | TaskDialogStandardButtons.No;
                dialog.StartupLocation = TaskDialogStartupLocation.CenterOwner;
                dialog.OwnerWindowHandle = Program.FindMainFormHandle();
                dialog.Cancelable = true;

                // Only Yes goes ahead. No, or dismissing the dialog, leaves all data and this
                // panel unchanged.
                if (dialog.Show() == TaskDialogResult.Yes)
                {
                    StartComp.Data.SCConfiguration.Wipe();

                    // After the wipe, the stored settings are gone. configData is replaced by
                    // defaults that keep only the minimum size, the manager by one read from the
                    // wiped registry, and OkButtonClicked is not run, so the panel's own edits are
                    // dropped.
                    this.configData = new SCConfiguration(this.configData.MinWidth, this.configData.MinHeight);
                    this.repositoryManager = new RepositoryManager();

                    // The close is reported as OK, so the host takes the fresh defaults from
                    // NewConfigData and NewRepositoryManager.
                    if (this.RequestCloseHandler != null)
                    {
                        this.RequestCloseHandler.Invoke(this, new RequestCloseEventArgs(this, DialogResult.OK));
                    }
                }
            }
        }

        private void GetStartupRepository()
        {
            // The first match wins. A StartupRepository outside the twelve listed values marks
            // Favorites as Checked.
            if (this.configData.StartupRepository == Repository.Favorites) { this.cbVisFavorites.CheckState = CheckState.Checked; return; }
            else if (this.configData.StartupRepository == Repository.Devices) { this.cbVisDevices.CheckState = CheckState.Checked; return; }
            else if (this.configData.StartupRepository == Repository.SpecialFolders) { this.cbVisSpecialFolders.CheckState = CheckState.Checked; return; }
            else if (this.configData.StartupRepository == Repository.WinTools) { this.cbVisWinTools.CheckState = CheckState.Checked; return; }
            else if (this.configData.StartupRepository == Repository.Feeds) { this.cbVisFeeds.CheckState = CheckState.Checked; return; }
            else if (this.configData.StartupRepository == Repository.Notes) { this.cbVisNotes.CheckState = CheckState.Checked; return; }
            else if (this.configData.StartupRepository == Repository.Utilities) { this.cbVisUtilities.CheckState = CheckState.Checked; return; }
            else if (this.configData.StartupRepository == Repository.Development) { this.cbVisDevelopment.CheckState = CheckState.Checked; return; }
            else if (this.configData.StartupRepository == Repository.Games) { this.cbVisGames.CheckState = CheckState.Checked; return; }
            else if (this.configData.StartupRepository == Repository.Internet) { this.cbVisInternet.CheckState = CheckState.Checked; return; }
            else if (this.configData.StartupRepository == Repository.Multimedia) { this.cbVisMultimedia.CheckState = CheckState.Checked; return; }
            else if (this.configData.StartupRepository == Repository.Office) { this.cbVisOffice.CheckState = CheckState.Checked; return; }
            else { this.cbVisFavorites.CheckState = CheckState.Checked; }
        }

        private void SetStartupRepository()
        {
            // Tests the boxes in this order and takes the first one that is Checked. CheckUncheck
            // keeps at most one box Checked after any click. If no box is Checked, for example
            // after the startup box was cycled to Unchecked, Favorites becomes the startup group.
            if (this.cbVisFavorites.CheckState == CheckState.Checked) { this.configData.StartupRepository = Repository.Favorites; return; }
            else if (this.cbVisDevices.CheckState == CheckState.Checked) { this.configData.StartupRepository = Repository.Devices; return; }
            else if (this.cbVisSpecialFolders.CheckState == CheckState.Checked) { this.configData.StartupRepository = Repository.SpecialFolders; return; }
            else if (this.cbVisWinTools.CheckState == CheckState.Checked) { this.configData.StartupRepository = Repository.WinTools; return; }
            else if (this.cbVisFeeds.CheckState == CheckState.Checked) { this.configData.StartupRepository = Repository.Feeds; return; }
            else if (this.cbVisNotes.CheckState == CheckState.Checked) { this.configData.StartupRepository = Repository.Notes; return; }
            else if (this.cbVisUtilities.CheckState == CheckState.Checked) { this.configData.StartupRepository = Repository.Utilities; return; }
            else if (this.cbVisDevelopment.CheckState == CheckState.Checked) { this.configData.StartupRepository = Repository.Development; return; }
            else if (this.cbVisGames.CheckState == CheckState.Checked) { this.configData.StartupRepository = Repository.Games; return; }
            else if (this.cbVisInternet.CheckState == CheckState.Checked) { this.configData.StartupRepository = Repository.Internet; return; }
            else if (this.cbVisMultimedia.CheckState == CheckState.Checked) { this.configData.StartupRepository = Repository.Multimedia; return; }
            else if (this.cbVisOffice.CheckState == CheckState.Checked) { this.configData.StartupRepository = Repository.Office; return; }
            else { this.configData.StartupRepository = Repository.Favorites; return; }
        }

        /// <summary>
        /// Picks the next state for a clicked box. Favorites only toggles between Indeterminate and
        /// Checked, and an Unchecked Favorites box stays Unchecked. Feeds only toggles between
        /// Unchecked and Indeterminate, so a click never makes it Checked. Every other box cycles
        /// Unchecked, Indeterminate, Checked, then back to Unchecked.
        /// </summary>
        private void CheckUncheck(CheckBox checkBox)
        {
            if (checkBox == cbVisFavorites)
            {
                if (checkBox.CheckState == CheckState.Indeterminate)
                {
                    checkBox.CheckState = CheckState.Checked;
                }
                else if (checkBox.CheckState == CheckState.Checked)
                {
                    checkBox.CheckState = CheckState.Indeterminate;
                }
            }
            else if (checkBox == cbVisFeeds)
            {
                if (checkBox.CheckState == CheckState.Unchecked)
                {
                    checkBox.CheckState = CheckState.Indeterminate;
                }
                else if (checkBox.CheckState == CheckState.Indeterminate)
                {
                    checkBox.CheckState = CheckState.Unchecked;
                }
            }
            else
            {
                if (checkBox.CheckState == CheckState.Unchecked)
                {
                    checkBox.CheckState = CheckState.Indeterminate;
                }
                else if (checkBox.CheckState == CheckState.Indeterminate)
                {
                    checkBox.CheckState = CheckState.Checked;
                }
                else if (checkBox.CheckState == CheckState.Checked)
                {
                    checkBox.CheckState = CheckState.Unchecked;
                }
            }

            // A newly Checked box demotes any other Checked box to Indeterminate. That keeps a
            // single startup group while the demoted group stays visible.
            if (checkBox.CheckState == CheckState.Checked)
            {
                foreach (CheckBox cb in this.stdGroupCheckBoxes)
                {
                    if (checkBox != cb && cb.CheckState == CheckState.Checked)
                    {
                        cb.CheckState = CheckState.Indeterminate;
                    }
                }
            }
        }

        private void CheckBoxClicked(object sender, EventArgs e)
        {
            // A sender that is not a CheckBox is ignored.
            CheckBox checkbox = sender as CheckBox;
            if (checkbox != null)
            {
                this.CheckUncheck(checkbox);
            }
        }
    }
}
