/*
 * Identifies the standard repositories by fixed GUIDs, kept twice, as strings for text such as
 * registry paths and as Guid values, and maps them to the Repository enum in both directions. Each
 * lookup takes either a Guid, which is first turned into the enum through the Guid-to-enum
 * dictionary, or an enum value, and returns the matching 24-pixel image, 256-pixel image or
 * display text from the resources. The twelve standard repositories appear in both dictionaries
 * and in every switch; an enum value missing from a switch gives null, while a Guid missing from
 * the dictionary throws.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace StartComp.Data.Base
{
    public static class RepositoryInfo
    {
        #region Public Constants

        /// <summary>
        /// Each string constant repeats the text of the Guid field of the same name below; the two
        /// must change together, or lookups by string and by Guid will disagree.
        /// </summary>
        public const String Favorites = "404af1de-ce6e-48a3-bf6f-0228fba677f1";
        public const String Devices = "b96ae401-3fdf-404d-a798-7e8821dde11c";
        public const String SpecialFolders = "da34fb50-2cc8-4fc9-b477-bb242e151605";

        public const String WinTools = "674ed0dc-05db-4ec5-beb7-419cc4b78cd0";
        public const String Feeds = "d82689f4-d56e-4f0d-aeb3-7014e7b729be";
        public const String Notes = "cc25d4a0-d4fa-40a6-9bb1-e0ed44011776";

        /// <summary>
        /// Custom has no entry in either dictionary and no case in the switches; it serves only as
        /// the registry path segment for user-defined repositories and as the type part of their
        /// command link tags.
        /// </summary>
        public const String Custom = "0b766110-b80a-43f0-8a6a-5f6d9832b845";

        public const String Utilities = "b0de3fbd-4e43-416c-8488-068c137a69a7";
        public const String Development = "d8a038ad-6e2f-4496-a43a-24bcfe3e0df4";
        public const String Games = "8cffb0a2-51cb-4d0d-954b-6e1df584efb6";
        public const String Internet = "3a1b9079-e969-47a2-9d7f-45bba84eacc6";
        public const String Multimedia = "502b565c-9e05-459d-84da-e1e4da375cfe";
        public const String Office = "94f98557-828d-4102-bbee-54cb075a152c";

        #endregion

        #region Public Members

        /// <summary>
        /// Static fields are initialized in text order, so these Guid fields are set before the
        /// dictionaries further down are built from them; moving the dictionaries above them would
        /// fill them with Guid.Empty as duplicate keys, and the type would fail to initialize.
        /// </summary>
        public static readonly Guid GuidFavorites = new Guid("404af1de-ce6e-48a3-bf6f-0228fba677f1");
        public static readonly Guid GuidDevices = new Guid("b96ae401-3fdf-404d-a798-7e8821dde11c");
        public static readonly Guid GuidSpecialFolders = new Guid("da34fb50-2cc8-4fc9-b477-bb242e151605");

        public static readonly Guid GuidWinTools = new Guid("674ed0dc-05db-4ec5-beb7-419cc4b78cd0");
        public static readonly Guid GuidFeeds = new Guid("d82689f4-d56e-4f0d-aeb3-7014e7b729be");
        public static readonly Guid GuidNotes = new Guid("cc25d4a0-d4fa-40a6-9bb1-e0ed44011776");

        /// <summary>
        /// GuidCustom is kept out of both dictionaries, so passing it to any Guid overload below
        /// throws KeyNotFoundException.
        /// </summary>
        public static readonly Guid GuidCustom = new Guid("0b766110-b80a-43f0-8a6a-5f6d9832b845");

        public static readonly Guid GuidUtilities = new Guid("b0de3fbd-4e43-416c-8488-068c137a69a7");
        public static readonly Guid GuidDevelopment = new Guid("d8a038ad-6e2f-4496-a43a-24bcfe3e0df4");
        public static readonly Guid GuidGames = new Guid("8cffb0a2-51cb-4d0d-954b-6e1df584efb6");
        public static readonly Guid GuidInternet = new Guid("3a1b9079-e969-47a2-9d7f-45bba84eacc6");
        public static readonly Guid GuidMultimedia = new Guid("502b565c-9e05-459d-84da-e1e4da375cfe");
        public static readonly Guid GuidOffice = new Guid("94f98557-828d-4102-bbee-54cb075a152c");

        #endregion

        #region Public Properties

        /// <summary>
        /// Returns the shared dictionary instance itself, so a change made by a caller is seen by
        /// every lookup in this class.
        /// </summary>
        public static Dictionary<Guid, Repository> StdRepositoriesDictGE
        {
            get { return stdRepositoriesDictGE; }
        }
        /// <summary>
        /// The reverse of StdRepositoriesDictGE, holding the same twelve pairs swapped; an entry
        /// added to one must be added to the other.
        /// </summary>
        public static Dictionary<Repository, Guid> StdRepositoriesDictEG
        {
            get { return stdRepositoriesDictEG; }
        }

        #endregion

        #region Private Members

        /// <summary>
        /// The Guid keys must be distinct; a duplicate here throws while the type initializes.
        /// </summary>
        private static readonly Dictionary<Guid, Repository> stdRepositoriesDictGE = new Dictionary<Guid, Repository>()
        {
            {GuidFavorites, Repository.Favorites}, {GuidDevices, Repository.Devices}, 
            {GuidSpecialFolders, Repository.SpecialFolders}, {GuidWinTools, Repository.WinTools},
            {GuidFeeds, Repository.Feeds}, {GuidNotes, Repository.Notes},
            {GuidUtilities, Repository.Utilities}, {GuidDevelopment, Repository.Development},
            {GuidGames, Repository.Games}, {GuidInternet, Repository.Internet},
            {GuidMultimedia, Repository.Multimedia}, {GuidOffice, Repository.Office}
        };
        private static readonly Dictionary<Repository, Guid> stdRepositoriesDictEG = new Dictionary<Repository, Guid>()
        {
            {Repository.Favorites, GuidFavorites}, {Repository.Devices, GuidDevices}, 
            {Repository.SpecialFolders, GuidSpecialFolders}, {Repository.WinTools, GuidWinTools},
            {Repository.Feeds, GuidFeeds}, {Repository.Notes, GuidNotes}, 
            {Repository.Utilities, GuidUtilities}, {Repository.Development, GuidDevelopment},
            {Repository.Games, GuidGames}, {Repository.Internet, GuidInternet},
            {Repository.Multimedia, GuidMultimedia}, {Repository.Office, GuidOffice}
        };

        #endregion

        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException for a Guid without an entry, so this
        /// overload never reaches the null default.
        /// </summary>
        public static Bitmap RepositoryImage(Guid repositoryGuid)
        {
            return RepositoryImage(RepositoryInfo.StdRepositoriesDictGE[repositoryGuid]);
        }

        public static Bitmap RepositoryImage(Repository repository)
        {
            // Internet uses the network image; every other case uses the image of the same name.
            switch (repository)
            {
                case Repository.Favorites:
                    return Properties.Resources._24_catFavorites;
                case Repository.Devices:
                    return Properties.Resources._24_catDevices;
                case Repository.SpecialFolders:
                    return Properties.Resources._24_catSpecialFolders;
                
                case Repository.WinTools:
                    return Properties.Resources._24_catWinTools;
                case Repository.Feeds:
                    return Properties.Resources._24_catFeeds;
                case Repository.Notes:
                    return Properties.Resources._24_catNotes;
                
                case Repository.Utilities:
                    return Properties.Resources._24_catUtilities;
                case Repository.Development:
                    return Properties.Resources._24_catDevelopment;
                case Repository.Games:
                    return Properties.Resources._24_catGames;
                case Repository.Internet:
                    return Properties.Resources._24_catNetwork;
                case Repository.Multimedia:
                    return Properties.Resources._24_catMultimedia;
                case Repository.Office:
                    return Properties.Resources._24_catOffice;
                // Reached only for enum values outside the twelve listed, such as a value cast
                // from an integer.
                default:
                    return null;
            }
        }

        /// <summary>
        /// The same lookup as RepositoryImage, but it picks the 256-pixel variants with the _30
        /// suffix.
        /// </summary>
        public static Bitmap RepositoryImageBigTransparent(Guid repositoryGuid)
        {
            return RepositoryImageBigTransparent(RepositoryInfo.StdRepositoriesDictGE[repositoryGuid]);
        }

        public static Bitmap RepositoryImageBigTransparent(Repository repository)
        {
            switch (repository)
            {
                case Repository.Favorites:
                    return Properties.Resources._256_catFavorites_30;
                case Repository.Devices:
                    return Properties.Resources._256_catDevices_30;
                case Repository.SpecialFolders:
                    return Properties.Resources._256_catSpecialFolders_30;
                case Repository.WinTools:
                    return Properties.Resources._256_catWinTools_30;
                case Repository.Feeds:
                    return Properties.Resources._256_catFeeds_30;
                case Repository.Notes:
                    return Properties.Resources._256_catNotes_30;
                case Repository.Utilities:
                    return Properties.Resources._256_catUtilities_30;
                case Repository.Development:
                    return Properties.Resources._256_catDevelopment_30;
                case Repository.Games:
                    return Properties.Resources._256_catGames_30;
                case Repository.Internet:
                    // Internet maps to the network image here as well.
                    return Properties.Resources._256_catNetwork_30;
                case Repository.Multimedia:
                    return Properties.Resources._256_catMultimedia_30;
                case Repository.Office:
                    return Properties.Resources._256_catOffice_30;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Throws for unknown Guids, like the other Guid overloads.
        /// </summary>
        public static String RepositoryText(Guid repositoryGuid)
        {
            return RepositoryText(RepositoryInfo.StdRepositoriesDictGE[repositoryGuid]);
        }

        /// <summary>
        /// Returns the group text resource for the repository; values not listed give null.
        /// </summary>
        public static String RepositoryText(Repository repository)
        {
            switch (repository)
            {
                case Repository.Favorites:
                    return Properties.Resources.groupTxtFavorites;
                case Repository.Devices:
                    return Properties.Resources.groupTxtDevices;
                case Repository.SpecialFolders:
                    return Properties.Resources.groupTxtSpecialFolders;
                case Repository.WinTools:
                    return Properties.Resources.groupTxtWinTools;
                case Repository.Feeds:
                    return Properties.Resources.groupTxtFeeds;
                case Repository.Notes:
                    return Properties.Resources.groupTxtNotes;
                case Repository.Utilities:
                    return Properties.Resources.groupTxtUtilities;
                case Repository.Development:
                    return Properties.Resources.groupTxtDevelopment;
                case Repository.Games:
                    return Properties.Resources.groupTxtGames;
                case Repository.Internet:
                    return Properties.Resources.groupTxtInternet;
                case Repository.Multimedia:
                    return Properties.Resources.groupTxtMultimedia;
                case Repository.Office:
                    return Properties.Resources.groupTxtOffice;
                default:
                    return null;
            }
        }
    }
}
