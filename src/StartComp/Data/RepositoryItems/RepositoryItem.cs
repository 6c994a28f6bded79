#region Usings
using System;
using System.IO;
using System.Windows.Forms;

using StartComp.Data.Base;
using StartComp.Data.Interfaces;
#endregion

namespace StartComp.Data.RepositoryItems
{
    #region RepositoryItem Class
    /// <summary>
    /// An item in a repository.
    /// </summary>
    public class RepositoryItem : IRepositoryItem
    {
        #region Fields
        /// <summary>
        /// Every constructor that takes no repository Guid leaves this fresh random value, so such
        /// an item belongs to no known repository until a subclass or caller overwrites it through
        /// the protected setter.
        /// </summary>
        private Guid repositoryGuid = Guid.NewGuid();
        /// <summary>
        /// Has no setter, so a caller-supplied item Guid enters only through the constructors that
        /// take one; all other constructors give each instance a new unique Guid.
        /// </summary>
        private Guid itemGuid = Guid.NewGuid();
        private string text = String.Empty;
        private FileSystemInfo itemLink;
        private string itemLinkArguments = String.Empty;
        private Uri itemUri;
        /// <summary>
        /// Both times default to construction time; only the constructor taking explicit times
        /// preserves stored values, so items loaded from storage must use it or they look newly
        /// created.
        /// </summary>
        private DateTime creationTime = DateTime.Now;
        private DateTime modifiedTime = DateTime.Now;
        /// <summary>
        /// Defaults to 0 unless a constructor or the setter supplies it.
        /// </summary>
        private int originalNumber;
        private bool isFavorite;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a new instance of the RepositoryItem with a given text.
        /// </summary>
        /// <param name="text"></param>
        public RepositoryItem(string text)
        {
            this.text = text;
        }

        /// <summary>
        /// Creates a new instance of the RepositoryItem with a given text and an associated file.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="itemLink"></param>
        public RepositoryItem(string text, FileSystemInfo itemLink)
        {
            this.text = text;
            this.itemLink = itemLink;
        }

        /// <summary>
        /// Creates a new instance of the RepositoryItem with a given text, an associated file and some arguments.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="itemLink"></param>
        /// <param name="itemLinkArguments"></param>
        public RepositoryItem(string text, FileSystemInfo itemLink, string itemLinkArguments)
        {
            this.text = text;
            this.itemLink = itemLink;
            this.itemLinkArguments = itemLinkArguments;
        }

        /// <summary>
        /// Creates a new instance of the RepositoryItem with a given text and an associated Uri.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="itemUri"></param>
        public RepositoryItem(string text, Uri itemUri)
        {
            this.text = text;
            this.itemUri = itemUri;
        }

        /// <summary>
        /// Creates a new instance of the RepositoryItem with a given text, a Guid of the repository and an associated Uri.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="repositoryGuid"></param>
        /// <param name="itemUri"></param>
        public RepositoryItem(string text, Guid repositoryGuid, Uri itemUri)
        {
            this.text = text;
            this.repositoryGuid = repositoryGuid;
            this.itemUri = itemUri;
        }

        /// <summary>
        /// Creates a new instance of the RepositoryItem with a given text, a Guid of the repository, an associated Uri and an original number that is displayed in the navigation menu.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="repositoryGuid"></param>
        /// <param name="itemUri"></param>
        /// <param name="originalNumber"></param>
        public RepositoryItem(string text, Guid repositoryGuid, Uri itemUri, int originalNumber)
        {
            this.text = text;
            this.repositoryGuid = repositoryGuid;
            this.itemUri = itemUri;
            this.originalNumber = originalNumber;
        }

        /// <summary>
        /// Creates a new instance of the RepositoryItem with a given text, a Guid of the item, a Guid of the repository, an associated file, some arguments and a favorite flag.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="itemGuid"></param>
        /// <param name="repositoryGuid"></param>
        /// <param name="itemLink"></param>
        /// <param name="itemLinkArguments"></param>
        /// <param name="isFavorite"></param>
        public RepositoryItem(string text, Guid itemGuid, Guid repositoryGuid, FileSystemInfo itemLink, string itemLinkArguments, bool isFavorite)
        {
            // The only constructor that sets both Guids, the link, the arguments and the favorite
            // flag together, so a persisted item keeps its identity when rebuilt.
            this.text = text;
            this.itemGuid = itemGuid;
            this.repositoryGuid = repositoryGuid;
            this.itemLink = itemLink;
            this.itemLinkArguments = itemLinkArguments;
            this.isFavorite = isFavorite;
        }

        /// <summary>
        /// Creates a new instance of the RepositoryItem with a given text, a Guid, a creation time and a modified time.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="itemGuid"></param>
        /// <param name="creationTime"></param>
        /// <param name="modifiedTime"></param>
        public RepositoryItem(string text, Guid itemGuid, DateTime creationTime, DateTime modifiedTime)
        {
            this.text = text;
            this.itemGuid = itemGuid;
            this.creationTime = creationTime;
            this.modifiedTime = modifiedTime;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets and sets the repository Guid.
        /// </summary>
        public Guid RepositoryGuid
        {
            get { return repositoryGuid; }
            // Protected so only subclasses can bind an item to a repository after construction;
            // the subclasses below set it to their fixed repository Guid.
            protected set { repositoryGuid = value; }
        }

        /// <summary>
        /// Gets the item Guid.
        /// </summary>
        public Guid ItemGuid
        {
            get { return itemGuid; }
        }

        /// <summary>
        /// Gets and sets the text.
        /// </summary>
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        /// <summary>
        /// Gets and sets the item hyperlink.
        /// </summary>
        public FileSystemInfo ItemLink
        {
            get { return itemLink; }
            set { itemLink = value; }
        }

        /// <summary>
        /// Gets and sets the item hyperlink arguments.
        /// </summary>
        public string ItemLinkArguments
        {
            get { return itemLinkArguments; }
            set { itemLinkArguments = value; }
        }
  
        /// <summary>
        /// Gets and sets the item hyperlink Uri.
        /// </summary>
        public Uri ItemUri
        {
            get { return itemUri; }
            set { itemUri = value; }
        }

        /// <summary>
        /// Gets and sets the time when the item has been created.
        /// </summary>
        public DateTime CreationTime
        {
            get { return creationTime; }
            set { creationTime = value; }
        }

        /// <summary>
        /// Gets and sets the time when the item has been modified.
        /// </summary>
        public DateTime ModifiedTime
        {
            get { return modifiedTime; }
            set { modifiedTime = value; }
        }

        /// <summary>
        /// Gets and sets whether an item is a favorite.
        /// </summary>
        public bool IsFavorite
        {
            get { return isFavorite; }
            set { isFavorite = value; }
        }

        /// <summary>
        /// Gets and sets the number that is displayed in the navigation menu.
        /// </summary>
        public int OriginalNumber
        {
            get { return originalNumber; }
            set { originalNumber = value; }
        }
        #endregion

        /// <summary>
        /// Tells whether the upper-cased text occurs in the item's text, ignoring its case.
        /// </summary>
        public bool ContainsText(string upperCaseText)
        {
            return text.ToUpperInvariant().Contains(upperCaseText);
        }
    }
    #endregion
}
