namespace StartComp.Data.Base
{
    /// <summary>
    /// Represents the type of a repository.
    /// </summary>
    public enum Repository
    {
        /// <summary>
        /// No repository is specified.
        /// </summary>
        Unknown,

        /// <summary>
        /// Favorites repository.
        /// </summary>
        Favorites,

        /// <summary>
        /// Devices repository.
        /// </summary>
        Devices,

        /// <summary>
        /// Special folders repository.
        /// </summary>
        SpecialFolders,

        /// <summary>
        /// Windows Tools repository.
        /// </summary>
        WinTools,

        /// <summary>
        /// Feeds repository.
        /// </summary>
        Feeds,

        /// <summary>
        /// Notes repository.
        /// </summary>
        Notes,

        /// <summary>
        /// Custom repository.
        /// </summary>
        Custom,

        /// <summary>
        /// Utilities repository.
        /// </summary>
        Utilities,

        /// <summary>
        /// Development repository.
        /// </summary>
        Development,

        /// <summary>
        /// Games repository.
        /// </summary>
        Games,

        /// <summary>
        /// Internet repository.
        /// </summary>
        Internet,

        /// <summary>
        /// Multimedia repository.
        /// </summary>
        Multimedia,

        /// <summary>
        /// Office repository.
        /// </summary>
        Office
    }
}
