namespace Microsoft.WindowsAPICodePack.Shell.PropertySystem
{
    /// <summary>
    /// Enumerates the possible display types of a property value.
    /// </summary>
    public enum PropertyDisplayType
    {
    /// A string value (the PWSTR field).
        String = 0,
        /// A numeric value (one of the UI* value fields).
        Number = 1,
        /// A bool value (the boolVal field).
        Boolean = 2,
        /// A file time value (the filetime field).
        DateTime = 3,
        /// An enumerated value (the pRawValue field).
        Enumerated = 4
    }
}
