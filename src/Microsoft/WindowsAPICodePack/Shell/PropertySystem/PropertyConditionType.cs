namespace Microsoft.WindowsAPICodePack.Shell.PropertySystem
{
    /// <summary>
    /// Enumerates the possible conditions for a property filter query.  
    /// This enumeration is used when creating a QueryCondition object.
    /// </summary>
    public enum PropertyConditionType
    {
        /// <summary>No condition.</summary>
        None = 0,
        /// <summary>A string condition.</summary>
        String = 1,
        /// <summary>A size condition.</summary>
        Size = 2,
        /// <summary>A date/time condition.</summary>
        DateTime = 3,
        /// <summary>A boolean condition.</summary>
        Boolean = 4,
        /// <summary>A numeric condition.</summary>
        Number = 5,
    }
}
