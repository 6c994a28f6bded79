namespace Microsoft.WindowsAPICodePack.Shell.PropertySystem
{
    /// <summary>
    /// Specifies property states for multiple value properties.
    /// </summary>
    public enum PropertyStoreCacheState
    {
        /// <summary>The property value is in the same state in every data source.</summary>
        Normal = 0,
        /// <summary>The property does not exist in any data sources.</summary>
        NotInSource = 1,
        /// <summary>The property value has changed since the last commit.</summary>
        Dirty = 2
    }
}
