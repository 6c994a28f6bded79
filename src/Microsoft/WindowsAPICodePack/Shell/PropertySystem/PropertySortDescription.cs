namespace Microsoft.WindowsAPICodePack.Shell.PropertySystem
{
    /// <summary>
    /// Enumerates the display of sort descriptions.
    /// </summary>
    public enum PropertySortDescription
    {
        /// <summary>No sorting.</summary>
        General = 0,
        /// <summary>Sort A-Z.</summary>
        AToZ = 1,
        /// <summary>Lowest value to highest value.</summary>
        LowestToHighest = 2,
        /// <summary>Smallest to biggest.</summary>
        SmallestToBiggest = 3,
        /// <summary>Oldest to newest.</summary>
        OldestToNewest = 4,
    }
}
