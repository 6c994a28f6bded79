namespace Microsoft.WindowsAPICodePack.Taskbar
{
    /// <summary>
    /// Contains native standard known destination categories
    /// </summary>
    internal enum KnownDestinationCategory
    {
        /// <summary>
        /// Frequent category, share the frequent category of the target app.
        /// </summary>
        Frequent = 1,
        /// <summary>
        /// Recent category, share the recent category of the target app.
        /// </summary>
        Recent = 2
    }
}
