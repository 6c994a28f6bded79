/*
 * Searches a folder for files and directories by name patterns, date limits and contained text on
 * a background worker, and shows the results in a virtual list view. StartClicked copies the
 * current input values into a SearchThreadTag and checks them. If the check passes, it clears old
 * results and starts the worker, which calls SearchFileSystemInfo and then SortFoundFileSystemInfo
 * on that tag. On completion the tag's results are appended to foundItems, and VirtualListSize is
 * set to their count. The list view asks for rows by index, and CreateAndCacheListViewResultsItem
 * builds them from foundItems and keeps them in foundItemsCache. Any change to foundItems must
 * therefore clear the cache and reset VirtualListSize.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using StartComp.Controls;
using StartComp.Exceptions;
using StartComp.Properties;
using StartComp.Tools;
using StartComp.UserControls.Base;
using StartComp.UserInterface;

#endregion

namespace StartComp.UserControls
{
    public sealed partial class SearchControl : RequestCloseControl
    {
        /// <summary>
        /// One worker is reused for every run; its handlers are attached in StartClicked and
        /// detached in SearchWorkerRunWorkerCompleted.
        /// </summary>
        private readonly BackgroundWorkerEx searchWorker = new BackgroundWorkerEx();

        /// <summary>
        /// Holds the results of the current run. Index i here is row i of the virtual list view, so
        /// this order must stay fixed while rows are cached.
        /// </summary>
        private readonly List<FileSystemInfo> foundItems = new List<FileSystemInfo>();
        /// <summary>
        /// Maps a row index (boxed int) to the ListViewItem built for it. Entries are valid only
        /// while foundItems keeps its order, so it is cleared whenever items are removed or the
        /// list is refilled.
        /// </summary>
        private readonly Hashtable foundItemsCache = new Hashtable();

        public SearchControl()
        {
            InitializeComponent();

            // Defaults to the user's Personal folder, with a pattern matching every name.
            tbSearchDirectory.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            tbSearchFilename.Text = "*.*";
        }

        private string SearchDirectory
        {
            get { return tbSearchDirectory.Text; }
        }

        private string SearchFilename
        {
            get { return tbSearchFilename.Text; }
        }

        private List<string> SearchFilenameList
        {
            get
            {
                // Example: " *.txt; ;*.log " splits into " *.txt", " " and "*.log ", which trim to
                // "*.txt", "" and "*.log"; the blank entry is dropped, giving two patterns. Empty
                // text yields an empty list.
                string[] split = SearchFilename.Split(';');
                var splitList = new List<string>();

                foreach (string s in split)
                {
                    string pattern = s.Trim();
                    if (!string.IsNullOrEmpty(pattern))
                    {
                        splitList.Add(pattern);
                    }
                }

                return splitList;
            }
        }

        private bool IncludeSubdirectories
        {
            get { return cbIncludeSubdirectories.Checked; }
        }

        private bool IsNewerThan
        {
            get { return cbFilesNewer.Checked; }
        }

        private DateTime NewerThan
        {
            get { return dtpFilesNewer.Value; }
        }

        private bool IsOlderThan
        {
            get { return cbFilesOlder.Checked; }
        }

        private DateTime OlderThan
        {
            get { return dtpFilesOlder.Value; }
        }

        private bool IsContaining
        {
            get { return cbFilesContainingString.Checked; }
        }

        private string ContainingText
        {
            get { return tbFilesContainingString.Text; }
        }

        /// <summary>
        /// Index 1 selects Unicode. Any other index, including -1 when no entry is selected,
        /// selects ASCII, which throws on characters it cannot encode, so the search says so
        /// instead of looking for '?'.
        /// </summary>
        private Encoding Encoding
        {
            get
            {
                switch (cbEncoding.SelectedIndex)
                {
                    case 1:
                        return Encoding.Unicode;

                    default:
                        return Encoding.GetEncoding("us-ascii", EncoderFallback.ExceptionFallback, DecoderFallback.ExceptionFallback);
                }
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Column order must match the subitems built in CreateAndCacheListViewResultsItem:
            // name, size, then last-write time.
            lvResults.AddColumnHeader("Filename", 250, HorizontalAlignment.Left);
            lvResults.AddColumnHeader("Size", 80, HorizontalAlignment.Right);
            lvResults.AddColumnHeader("Last Modified", 100, HorizontalAlignment.Right);
        }

        protected override void FooterLeftLeftClicked(object sender, EventArgs e)
        {
            StartClicked(sender, e);
        }

        protected override void FooterLeftRightClicked(object sender, EventArgs e)
        {
            StopClicked(sender, e);
        }

        protected override void FooterRightRightClicked(object sender, EventArgs e)
        {
            // Closes with OK through RequestCloseHandler; with no subscriber, the click does
            // nothing.
            if (RequestCloseHandler != null)
            {
                RequestCloseHandler(this, new RequestCloseEventArgs(this, DialogResult.OK));
            }
        }

        protected override void InitializeControlConfig()
        {
            ControlConfig = new RequestCloseControlConfig
            {
                IsFooterLeftLeftVisible = true,
                FooterLeftLeftText = Resources.btnStart,
                IsFooterLeftRightVisible = true,
                FooterLeftRightText = Resources.btnStop,
                IsFooterRightRightVisible = true,
                FooterRightRightText = Resources.btnClose
            };
        }

        private void TextBoxResultsGotFocus(object sender, EventArgs e)
        {
            NativeMethods.HideCaret(tbResults.Handle);
        }

        private void SearchDirectoryClicked(object sender, EventArgs e)
        {
            using (var folderBrowserDialog = new FolderBrowserDialog())
            {
                // The path text changes only when the dialog returns OK.
                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    tbSearchDirectory.Text = folderBrowserDialog.SelectedPath;
                }
            }
        }

        private void FilesNewerCheckedChanged(object sender, EventArgs e)
        {
            dtpFilesNewer.Enabled = cbFilesNewer.Checked;
        }

        private void FilesOlderCheckedChanged(object sender, EventArgs e)
        {
            dtpFilesOlder.Enabled = cbFilesOlder.Checked;
        }

        private void FilesContainingStringCheckedChanged(object sender, EventArgs e)
        {
            tbFilesContainingString.Enabled = cbFilesContainingString.Checked;
            // Toggling the checkbox either way always clears the search text. The encoding resets
            // to index 0 (ASCII in the Encoding property) when enabled, and to -1 when disabled.
            tbFilesContainingString.Text = string.Empty;
            cbEncoding.Enabled = cbFilesContainingString.Checked;
            cbEncoding.SelectedIndex = cbFilesContainingString.Checked ? 0 : -1;
        }

        private void ListViewResultsSelectedIndexChanged(object sender, EventArgs e)
        {
            // While a search runs, tbResults shows progress text from SearchWorkerProgressChanged
            // and foundItems has been cleared, so selection changes are ignored then.
            if (!searchWorker.IsBusy)
            {
                if (lvResults.SelectedIndices.Count == 1)
                {
                    // MultiSelect is false, so at most one index is selected, and in virtual mode
                    // that index points straight into foundItems.
                    tbResults.Text = foundItems[lvResults.SelectedIndices[0]].FullName;
                }
                else
                {
                    tbResults.Text = string.Empty;
                }
            }
        }

        private void ListViewResultsMouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Only left and right double-clicks act: left opens the item itself, right opens the
            // folder that contains it.
            if (e.Button != MouseButtons.Left && e.Button != MouseButtons.Right)
            {
                return;
            }

            ListViewItem item = lvResults.GetItemAt(e.X, e.Y);
            if (item != null)
            {
                var fileSystemInfo = item.Tag as FileSystemInfo;
                if (fileSystemInfo != null)
                {
                    string target = fileSystemInfo.FullName;

                    if (e.Button == MouseButtons.Right)
                    {
                        var fileInfo = fileSystemInfo as FileInfo;
                        var directoryInfo = fileSystemInfo as DirectoryInfo;

                        // Example: right-clicking the file C:\a\b.txt opens C:\a, and
                        // right-clicking the directory C:\a\b also opens C:\a.
                        target = fileInfo != null ? fileInfo.Directory.FullName :
                            directoryInfo != null ? directoryInfo.Parent.FullName :
                            fileSystemInfo.FullName;
                    }

                    try
                    {
                        new Process { StartInfo = new ProcessStartInfo(target) }.Start();
                    }
                    catch (Win32Exception win32Exception)
                    {
                        Messager.ShowErrorTaskDialog(win32Exception.Message);

                        // If the file is not accessible any more, remove it
                        foundItems.Remove(fileSystemInfo);
                        // Removing one item shifts every later row up by one, so the whole
                        // index-keyed cache is dropped and the list size reset so rows are
                        // rebuilt.
                        foundItemsCache.Clear();
                        lvResults.VirtualListSize = foundItems.Count;
                    }
                }
            }
        }

        private ListViewItem CreateAndCacheListViewResultsItem(int itemIndex)
        {
            // Stops the view from reading past foundItems, which happens if VirtualListSize is
            // larger than the list. Negative indexes are not checked here.
            if (itemIndex >= foundItems.Count)
            {
                throw new UnrecoverableStateException("A critical error occurred.", "ListView item index out of bounds.");
            }

            ListViewItem listViewItem;

            // A cache hit returns the same ListViewItem object as before for this index.
            if (foundItemsCache.ContainsKey(itemIndex))
            {
                listViewItem = foundItemsCache[itemIndex] as ListViewItem;
            }
            else
            {
                FileSystemInfo fileSystemInfo = foundItems[itemIndex];

                listViewItem = new ListViewItem(fileSystemInfo.Name);
                // Directories get an empty size cell, while files get their Length formatted by
                // SizeString.
                listViewItem.SubItems.Add(fileSystemInfo is FileInfo ? SizeString.GetSizeString(((FileInfo)fileSystemInfo).Length) : string.Empty);
                // Date and time both use the current culture's short formats.
                listViewItem.SubItems.Add(fileSystemInfo.LastWriteTime.ToShortDateString() + " " + fileSystemInfo.LastWriteTime.ToShortTimeString());
                listViewItem.Tag = fileSystemInfo;

                // Icons are keyed by a hash of their bitmap, so identical icons share one
                // ImageList entry. For example, a hundred files with the same icon add a single
                // image.
                using (var iconImage = ExtractIcon.GetIconSmall(fileSystemInfo))
                {
                    if (iconImage != null)
                    {
                        string iconImageHash;
                        using (var iconBitmap = iconImage.ToBitmap())
                        {
                            iconImageHash = ExtractIcon.ComputeHash(iconBitmap);
                        }

                        if (!lvResults.SmallImageList.Images.ContainsKey(iconImageHash))
                        {
                            lvResults.SmallImageList.Images.Add(iconImageHash, iconImage);
                        }
                        
                        // ImageIndex is looked up by key whether the image was just added or
                        // already present. Without an icon, ImageIndex keeps its default.
                        listViewItem.ImageIndex = lvResults.SmallImageList.Images.IndexOfKey(iconImageHash);
                    }
                }

                // This is reached only on a cache miss, so Add never meets an existing key.
                foundItemsCache.Add(itemIndex, listViewItem);
            }

            return listViewItem;
        }

        private void ListViewResultsCacheVirtualItems(object sender, CacheVirtualItemsEventArgs e)
        {
            // Pre-builds every row in the inclusive range the view is about to show; for example,
            // StartIndex 10 and EndIndex 14 build five items.
            for (int index = e.StartIndex; index <= e.EndIndex; index++)
            {
                CreateAndCacheListViewResultsItem(index);
            }
        }

        private void ListViewResultsRetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            // Serves the row from the cache, or builds and caches it on demand.
            e.Item = CreateAndCacheListViewResultsItem(e.ItemIndex);
        }

        private void ListViewResultsSearchForVirtualItem(object sender, SearchForVirtualItemEventArgs e)
        {
            // Finds the next name starting with the typed text, ignoring case under the current
            // culture. Going down, it scans from StartIndex to the end and then wraps from 0; with
            // five items and StartIndex 3, it checks 3, 4, 0, 1, 2. With no match, e.Index stays
            // unchanged.
            if (e.Direction == SearchDirectionHint.Down)
            {
                for (int i = e.StartIndex; i < foundItems.Count; i++)
                {
                    FileSystemInfo fileSystemInfo = foundItems[i];
                    if (fileSystemInfo.Name.StartsWith(e.Text, StringComparison.CurrentCultureIgnoreCase))
                    {
                        e.Index = i;
                        return;
                    }
                }
                for (int j = 0; j < e.StartIndex; j++)
                {
                    FileSystemInfo fileSystemInfo = foundItems[j];
                    if (fileSystemInfo.Name.StartsWith(e.Text, StringComparison.CurrentCultureIgnoreCase))
                    {
                        e.Index = j;
                        return;
                    }
                }
            }
            else
            {
                // Going up, it scans from StartIndex down to 0 and then wraps from the last item;
                // with five items and StartIndex 1, it checks 1, 0, 4, 3, 2.
                for (int i = e.StartIndex; i >= 0; i--)
                {
                    FileSystemInfo fileSystemInfo = foundItems[i];
                    if (fileSystemInfo.Name.StartsWith(e.Text, StringComparison.CurrentCultureIgnoreCase))
                    {
                        e.Index = i;
                        return;
                    }
                }
                for (int i = foundItems.Count - 1; i > e.StartIndex; i--)
                {
                    FileSystemInfo fileSystemInfo = foundItems[i];
                    if (fileSystemInfo.Name.StartsWith(e.Text, StringComparison.CurrentCultureIgnoreCase))
                    {
                        e.Index = i;
                        return;
                    }
                }
            }
        }

        private void StartClicked(object sender, EventArgs e)
        {
            // Lock control immediately
            LockUnlockControls(true);

            // All input values are read here on the UI thread, so the worker uses only this tag
            // and never the controls.
            var searchThreadTag = new SearchThreadTag(SearchDirectory, SearchFilenameList, IncludeSubdirectories,
                IsNewerThan, NewerThan, IsOlderThan, OlderThan, IsContaining, ContainingText, Encoding);

            if (searchThreadTag.CheckCanStartSearching())
            {
                // Clears the previous results, row cache and icons before the new run.
                SetUIState(true);

                // Start search for new files
                if (searchWorker != null && !searchWorker.IsBusy)
                {
                    searchWorker.Tag = searchThreadTag;
                    searchWorker.WorkerReportsProgress = true;
                    searchWorker.WorkerSupportsCancellation = true;
                    // DoWork, ProgressChanged and RunWorkerCompleted are attached on every start and
                    // detached in SearchWorkerRunWorkerCompleted. Without the detach, a second run
                    // would fire these handlers twice.
                    searchWorker.DoWork += SearchWorkerDoWork;
                    searchWorker.ProgressChanged += SearchWorkerProgressChanged;
                    searchWorker.RunWorkerCompleted += SearchWorkerRunWorkerCompleted;
                    searchWorker.RunWorkerAsync();
                }
            }
            else
            {
                // The inputs failed CheckCanStartSearching, so the controls are unlocked and
                // nothing starts.
                LockUnlockControls(false);
            }
        }

        private void StopClicked(object sender, EventArgs e)
        {
            // Stop search for new files
            if (searchWorker != null && searchWorker.IsBusy)
            {
                // CancelAsync only sets a request flag. The run ends when the tag's search code
                // checks it, and completion still appends what RetrieveFoundFileSystemInfo
                // returns.
                searchWorker.CancelAsync();
            }
        }

        // Executes in BackgroundThread
        private void SearchWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            var bw = sender as BackgroundWorkerEx;
            if (bw != null)
            {
                var searchThreadTag = bw.Tag as SearchThreadTag;
                if (searchThreadTag != null)
                {
                    // Controls cannot be touched from this thread, so disabling the Stop button
                    // goes through Invoke, which blocks until the UI thread runs it. Stop is
                    // disabled before sorting begins.
                    searchThreadTag.SearchFileSystemInfo(bw, searchThreadTag.SearchDirectoryInfo);

                    MethodInvoker myMethodInvoker = () => ButtonFooterLeftRight.Enabled = false;
                    Invoke(myMethodInvoker);

                    searchThreadTag.SortFoundFileSystemInfo(bw);
                }
            }
        }

        // Executes in UIThread
        private void SearchWorkerProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The worker reports progress as a string. Any other state becomes null, which the
            // TextBox shows as empty.
            tbResults.Text = e.UserState as string;
        }

        // Executes in UIThread
        private void SearchWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // ReSharper disable PossibleNullReferenceException
            var bw = sender as BackgroundWorkerEx;
            if (bw != null)
            {
                var searchThreadTag = bw.Tag as SearchThreadTag;
                if (searchThreadTag != null)
                {
                    // Results are appended, but foundItems was cleared by SetUIState(true) at
                    // start, so it now holds only this run.
                    foundItems.AddRange(searchThreadTag.RetrieveFoundFileSystemInfo());
                }

                // These detaches pair with the attaches in StartClicked, so the next run starts
                // with one handler of each.
                bw.DoWork -= SearchWorkerDoWork;
                bw.ProgressChanged -= SearchWorkerProgressChanged;
                bw.RunWorkerCompleted -= SearchWorkerRunWorkerCompleted;
            }
            // ReSharper restore PossibleNullReferenceException

            SetUIState(false);
            // SetUIState(false) has already set the list size and the found-count title, and
            // unlocking then re-enables the inputs.
            LockUnlockControls(false);
        }

        private void LockUnlockControls(bool lockControls)
        {
            // Each input is enabled as the opposite of lockControls. Date pickers, search text and
            // encoding also require their own checkbox to be checked.
            lvResults.Enabled = !lockControls;

            lbSearchDirectory.Enabled = !lockControls;
            tbSearchDirectory.Enabled = !lockControls;
            btnSearchDirectory.Enabled = !lockControls;
            lbSearchFilename.Enabled = !lockControls;
            tbSearchFilename.Enabled = !lockControls;
            cbIncludeSubdirectories.Enabled = !lockControls;
            cbFilesNewer.Enabled = !lockControls;
            dtpFilesNewer.Enabled = cbFilesNewer.Checked ? !lockControls : false;
            cbFilesOlder.Enabled = !lockControls;
            dtpFilesOlder.Enabled = cbFilesOlder.Checked ? !lockControls : false;
            cbFilesContainingString.Enabled = !lockControls;
            tbFilesContainingString.Enabled = cbFilesContainingString.Checked ? !lockControls : false;
            cbEncoding.Enabled = cbFilesContainingString.Checked ? !lockControls : false;

            // Footer buttons
            ButtonFooterLeftLeft.Enabled = !lockControls;
            // The Stop button is the inverse of the others: it is enabled only while locked.
            ButtonFooterLeftRight.Enabled = lockControls;
            ButtonFooterRightRight.Enabled = !lockControls;
        }

        private void SetUIState(bool clear)
        {
            if (clear)
            {
                // On clear, results, row cache and icons are dropped together, because cache
                // entries and image indexes refer to the old list.
                foundItems.Clear(); // Clear search results from previous run
                foundItemsCache.Clear();
                lvResults.SmallImageList.Images.Clear();
            }
            // The group title shows a plain heading while clearing, and the found count afterward.
            gbResults.Text = clear ? Resources.searchResults : Resources.searchResultsFound.FormatCC(foundItems.Count);
            // VirtualListSize must equal foundItems.Count, or the view requests rows past the end
            // and hits the guard in CreateAndCacheListViewResultsItem.
            lvResults.VirtualListSize = foundItems.Count;
            lvResults.RefreshListView();
            tbResults.Text = string.Empty; // Clear textbox with selected result path
        }
    }
}
