namespace Microsoft.WindowsAPICodePack.Taskbar
{
    /// <summary>
    /// Enumerates the options on an instance of TabbedThumbnailManager
    /// </summary>
    internal enum TaskbarActiveTabSetting
    {
        /// <summary>
        /// When a tab with matching TabbedThumbnail is activated, show a snapshot instead of a live preview.
        /// by default snapshot is shown.
        /// </summary>
        UseMdiThumbnail = 0x1,

        /// <summary>
        /// When a tab with matching TabbedThumbnail is activated, show a live preview. 
        /// by default snapshot is shown.
        /// </summary>
        UseMdiLivePreview = 0x2
    }
}
