namespace StartComp.UserInterface
{
    /// <summary>
    /// Represents a UI part.
    /// </summary>
    public enum UIPart
    {
        /// <summary>
        /// No update.
        /// </summary>
        None = 0,

        /// <summary>
        /// Update command link panel.
        /// </summary>
        CmdLnkPanel = 1,

        /// <summary>
        /// Update allListView.
        /// </summary>
        AllListView = 2,

        /// <summary>
        /// Update only view.
        /// </summary>
        AllListViewView = 4,

        /// <summary>
        /// Update only images.
        /// </summary>
        AllListViewImages = 8,

        /// <summary>
        /// Update only context menu.
        /// </summary>
        AllListViewContextMenu = 16,

        /// <summary>
        /// Clear searchBox text.
        /// </summary>
        SearchBox = 32,

        /// <summary>
        /// Update complete allListView.
        /// </summary>
        AllListViewComplete = 30,

        /// <summary>
        /// Update all.
        /// </summary>
        All = 65535
    }
}
