namespace Microsoft.WindowsAPICodePack.Taskbar
{
    /// <summary>
    /// Specifies if the thumbnail has an alpha channel.
    /// </summary>
    public enum ThumbnailAlphaType
    {
        /// <summary>
        /// Unknown alpha type.
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// The thumbnail has no alpha channel.
        /// </summary>
        NoAlphaChannel = 1,
        /// <summary>
        /// The thumbnail has an alpha channel.
        /// </summary>
        HasAlphaChannel = 2
    }
}
