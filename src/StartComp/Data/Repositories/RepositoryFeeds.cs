/*
 * Keeps a set of syndication feeds in the current user's registry and reads their entries over the
 * network. Each feed is a subkey named by a GUID, with Name and Url values. ReadRepository lists
 * the feeds sorted by name, and WriteRepositoryItem and DeleteRepositoryItem create, overwrite or
 * remove such a subkey. ReadRepositoryItems loads one feed's URL, parses it as RSS 2.0 or Atom 1.0
 * and turns its entries into items. ReadFeedItems caches that result as list view rows per feed
 * and carries each entry's read state across refreshes by font weight, with bold meaning unread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.ServiceModel.Syndication;
using System.Xml;
using Microsoft.Win32;
using StartComp.Controls;
using StartComp.Data.Base;
using StartComp.Data.Interfaces;
using StartComp.Data.RepositoryItems;
using StartComp.Properties;
using StartComp.Tools;
using StartComp.UserInterface;

namespace StartComp.Data.Repositories
{
    public sealed class RepositoryFeeds : RepositoryBase, IRepository
    {
        private readonly Guid repositoryGuid = RepositoryInfo.GuidFeeds;
        /// <summary>
        /// Shared by every instance and assigned to a row to mark it unread; ReadFeedItems tests
        /// Font.Bold to tell read rows from unread ones.
        /// </summary>
        private static readonly Font SegoeUIBold = new Font(@"Segoe UI", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
        /// <summary>
        /// Rows last built for each feed, keyed by the feed's GUID; entries are only replaced, in
        /// ReadFeedItems.
        /// </summary>
        Dictionary<Guid, ListViewItemEx[]> cacheDict = new Dictionary<Guid, ListViewItemEx[]>();

        public RepositoryFeeds()
            : base()
        {
            this.Name = RepositoryInfo.RepositoryText(repositoryGuid);
        }

        public Guid RepositoryGuid
        {
            get { return repositoryGuid; }
        }

        public IOrderedEnumerable<KeyValuePair<Guid, IRepositoryItem>> ReadRepository()
        {
            Dictionary<Guid, IRepositoryItem> items = new Dictionary<Guid, IRepositoryItem>();

            string subkeyName = StrHlp.FormatCC(@"{0}{1}", RegistryBase, repositoryGuid);
            string[] registrySubkeyNames;

            // CreateSubKey opens the feeds key or creates it when missing, so a first run yields
            // an empty list.
            using (RegistryKey repositoryItemKeys = Registry.CurrentUser.CreateSubKey(subkeyName, RegistryKeyPermissionCheck.ReadSubTree))
            {
                registrySubkeyNames = repositoryItemKeys.GetSubKeyNames();
            }

            for (int i = 0; i < registrySubkeyNames.Count(); i++)
            {
                string fullRegSubkeyName = subkeyName + @"\" + registrySubkeyNames[i];

                using (var feedKey = Registry.CurrentUser.OpenSubKey(fullRegSubkeyName, RegistryKeyPermissionCheck.ReadSubTree))
                {
                    string feedName = (string)feedKey.GetValue("Name", String.Empty);
                    // An empty or malformed Url makes the Uri constructor throw, and a subkey name
                    // that is not a GUID makes new Guid throw, so one bad entry stops the whole
                    // read.
                    Uri feedUri = new Uri((string)feedKey.GetValue("Url", String.Empty));

                    items.Add(new Guid(registrySubkeyNames[i]),
                        new RepositoryItem(feedName, new Guid(registrySubkeyNames[i]), feedUri));
                }
            }

            return items.OrderBy(itm => itm.Value.Text); ;
        }

        public IRepositoryItem[] ReadRepositoryItems(Guid? repositoryGuid = null)
        {
            // Registry.GetValue takes a full path that starts with the root key name, which the
            // string form of Registry.CurrentUser supplies. It returns null when the key is
            // missing, and the check below treats that like an empty Url.
            var regPath = Registry.CurrentUser + @"\" + RegistryBase + RepositoryInfo.GuidFeeds + @"\" + repositoryGuid;
            var feedUrl = (string)Registry.GetValue(regPath, @"Url", String.Empty);

            if (String.IsNullOrEmpty(feedUrl))
            {
                return new RepositoryItem[] { new RepositoryItem(Resources.feedProviderErrorMessage) };
            }

            // XmlReader.Create with a URL string fetches the feed document. Network failures are
            // not caught in this method; only XmlException is handled below.
            XmlReader feedXmlReader = XmlReader.Create(feedUrl);

            using(feedXmlReader )
            {
                #region Determine Feed Type
                SyndicationFeedFormatter formatter = null;
                try
                {
                    // RSS 2.0 is tried first. If ReadFrom throws XmlException, the Atom 1.0
                    // formatter is tried on the same reader, and a second XmlException is
                    // swallowed.
                    formatter = new Rss20FeedFormatter();
                    formatter.ReadFrom(feedXmlReader);
                }
                catch (XmlException)
                {
                    try
                    {
                        formatter = new Atom10FeedFormatter();
                        formatter.ReadFrom(feedXmlReader);
                    }
                    catch (XmlException) { }
                }
                #endregion

                // A feed with no entries is treated like a failed read and ends in the single
                // error item returned at the end.
                if (formatter.Feed != null && formatter.Feed.Items != null &&
                    formatter.Feed.Items.Count() > 0)
                {
                    List<IRepositoryItem> items = new List<IRepositoryItem>();
                    for (int i = 0; i < formatter.Feed.Items.Count(); i++)
                    {
                        SyndicationItem syndItem = formatter.Feed.Items.ElementAt(i);
                        if (syndItem != null)
                        {
                            // The item position i is passed along; only the first link of each
                            // entry is used as its address. Title and link are optional in a feed:
                            // an entry without them gets an empty name or no address.
                            items.Add(new RepositoryItem(syndItem.Title != null ? syndItem.Title.Text : string.Empty, repositoryGuid.Value,
                                syndItem.Links.Count > 0 ? syndItem.Links[0].Uri : null, i));
                        }
                    }

                    return items.ToArray();
                }
            }

            return new RepositoryItem[] { new RepositoryItem(Resources.feedProviderErrorMessage) };;
        }

        public void WriteRepositoryItem(IRepositoryItem repositoryItem)
        {
            // The subkey is named by the item's RepositoryGuid under the feeds key. CreateSubKey
            // opens an existing key, so saving a feed with a known GUID overwrites its Name and
            // Url.
            var regPath = StrHlp.FormatCC(@"{0}{1}{2}{3}", RegistryBase, RepositoryInfo.GuidFeeds, @"\", repositoryItem.RepositoryGuid);
            var feedKey = Registry.CurrentUser.CreateSubKey(regPath);

            using (feedKey)
            {
                feedKey.SetValue(@"Name", repositoryItem.Text);
                feedKey.SetValue(@"Url", repositoryItem.ItemUri);
            }
        }

        public void DeleteRepositoryItem(IRepositoryItem repositoryItem)
        {
            var regPath = StrHlp.FormatCC(@"{0}{1}{2}{3}", RegistryBase, RepositoryInfo.GuidFeeds, @"\", repositoryItem.RepositoryGuid);

            // Removes the feed's key with all its values; this overload throws ArgumentException
            // if the key does not exist.
            Registry.CurrentUser.DeleteSubKeyTree(regPath);
        }

        public int ReadRepositoryItemCount()
        {
            return 0;
        }

        public void AddRepositoryToListView(ListViewEx listView)
        {
            return;
        }

        /// <summary>
        /// Returns the cached rows for a feed, reading the feed again only when nothing is cached
        /// yet or refreshCache is set.
        /// </summary>
        public ListViewItemEx[] ReadFeedItems(Guid providerGuid, bool refreshCache)
        {
            bool isCached = this.cacheDict.ContainsKey(providerGuid);

            if (!isCached || refreshCache)
            {
                ListViewItemEx[] oldItems = null;
                if (isCached)
                {
                    // Remember previous read state of the items. They stay cached until the new
                    // read has succeeded.
                    oldItems = cacheDict[providerGuid];
                }

                var items = this.ReadRepositoryItems(providerGuid);

                // Build the new Dict and mark the new items as not read.
                ListViewItemEx[] newItems = new ListViewItemEx[items.Length];
                for (int i = 0; i < items.Length; i++)
                {
                    var newItem = new ListViewItemEx(items[i]);

                    // Determine whether the item is in the cached items list
                    bool unreadItem = true;
                    if (oldItems != null)
                    {
                        foreach (var oldItem in oldItems)
                        {
                            // A new row counts as read only if a cached row with the same text was
                            // already in regular weight. Example: cached "A" regular and "B" bold,
                            // new read "A", "B", "C": A stays regular, while B and C are bold.
                            if (oldItem.Text == newItem.Text && oldItem.Font.Bold == false)
                            {
                                unreadItem = false;
                            }
                        }
                    }

                    if (unreadItem)
                    {
                        newItem.Font = SegoeUIBold;
                    }

                    newItems[i] = newItem;
                }

                // Remove, then Add, replaces the feed's entry; Remove does nothing when the feed
                // wasn't cached. The single error row from a feed that yields no items is cached
                // in bold like any other row.
                cacheDict.Remove(providerGuid);
                cacheDict.Add(providerGuid, newItems);
            }

            return cacheDict[providerGuid];
        }
    }
}
