namespace Microsoft.WindowsAPICodePack.Taskbar
{
    /// <summary>
    /// Enumerates the property options on a instance of TabbedThumbnail
    /// </summary>
    internal enum SetTabPropertiesOption
    {
        /// <summary>
        /// No options.
        /// </summary>
        None = 0x0,

        /// <summary>
        /// Applies a custom thumbnail always.
        /// </summary>
        UseAppThumbnailAlways = 0x1,

        /// <summary>
            /// Applies a custom thumbnail when the individual tab or the group is active.
            /// </summary>
        UseAppThumbnailWhenActive = 0x2,

        /// <summary>
            /// Applies a custom peek always.
            /// </summary>
        UseAppPeekAlways = 0x4,

        /// <summary>
            /// Applies a custom peek when the individual tab or the group is active.
            /// </summary>
        UseAppPeekWhenActive = 0x8
    }
}
