using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using StartComp.Data.Base;
using StartComp.Data.Interfaces;
using StartComp.Exceptions;
using StartComp.UserInterface;

namespace StartComp.Data.Repositories
{
    /// <summary>
    /// Loads and saves display settings for the built-in repositories and the user-defined
    /// collections under Software\StartComp\Repositories in the current user's registry.
    /// </summary>
    public class RepositoryManager : IRepositoryManager
    {
        private Dictionary<Repository, IRepository> baseRepositories = new Dictionary<Repository, IRepository>();
        private Dictionary<Guid, IRepository> customRepositories = new Dictionary<Guid, IRepository>();
        private static RepositoryManager instance;


        public RepositoryManager()
        {
            this.LoadRepositories();
        }

        /// <summary>
        /// The manager shared by the whole application, created on first use.
        /// </summary>
        public static RepositoryManager Instance
        {
            get { return instance ?? (instance = new RepositoryManager()); }
        }

        public Dictionary<Repository, IRepository> BaseRepositories
        {
            get { return baseRepositories; }
        }

        public Dictionary<Guid, IRepository> CustomRepositories
        {
            get { return customRepositories; }
        }

        public void LoadRepositories()
        {
            LoadBaseRepositories();
            LoadCustomRepositories();
        }

        public void SaveRepositories()
        {
            SaveBaseRepositories();
            SaveCustomRepositories();
        }

        /// <summary>
        /// Both getters throw KeyNotFoundException for an unknown key.
        /// </summary>
        public IRepository GetBaseRepository(Repository repository)
        {
            return this.BaseRepositories[repository];
        }

        public IRepository GetCustomRepository(Guid customRepository)
        {
            return this.CustomRepositories[customRepository];
        }

        /// <summary>
        /// Creates one repository object per known Guid and applies its stored settings; missing
        /// values fall back to visible, sort column 0, ascending, details view.
        /// </summary>
        private void LoadBaseRepositories()
        {
            BaseRepositories.Clear();

            using (RegistryKey repository = Registry.CurrentUser.CreateSubKey(@"Software\StartComp\Repositories\"))
            {
                foreach (Guid guid in RepositoryInfo.StdRepositoriesDictGE.Keys)
                {
                    // CreateSubKey ensures a settings key exists for every built-in repository,
                    // even on first run.
                    using (RegistryKey repositoryItem = repository.CreateSubKey(guid.ToString()))
                    {
                        var repoType = RepositoryInfo.StdRepositoriesDictGE[guid];
                        IRepository repo = null;

                        switch (repoType)
                        {
                            case Repository.Favorites:
                                repo = new RepositoryFavorites();
                                break;
                            case Repository.Devices:
                                repo = new RepositoryDevices();
                                break;
                            case Repository.SpecialFolders:
                                repo = new RepositorySpecialFolders();
                                break;
                            case Repository.WinTools:
                                repo = new RepositoryWinTools();
                                break;
                            case Repository.Feeds:
                                repo = new RepositoryFeeds();
                                break;
                            case Repository.Notes:
                                repo = new RepositoryNotes();
                                break;
                            case Repository.Utilities:
                            case Repository.Development:
                            case Repository.Games:
                            case Repository.Internet:
                            case Repository.Multimedia:
                            case Repository.Office:
                                repo = new RepositoryStandard(guid);
                                break;
                            default:
                                throw new UnrecoverableStateException("Wrong repository specified.");
                        }

                        // The casts assume DWORD values as written by SaveBaseRepositories; a
                        // value stored with any other type throws InvalidCastException.
                        repo.IsVisible = ((int)repositoryItem.GetValue(
                            @"IsVisible", 1) == 1 ? true : false);
                        repo.SortColumn = (int)repositoryItem.GetValue(@"SortColumn", 0);
                        repo.SortOrder = (System.Windows.Forms.SortOrder)repositoryItem.GetValue(@"SortOrder", System.Windows.Forms.SortOrder.Ascending);
                        repo.View = (System.Windows.Forms.View)repositoryItem.GetValue(@"View", System.Windows.Forms.View.Details);


                        // Add throws if two Guids map to the same Repository value.
                        BaseRepositories.Add(repoType, repo);
                    }
                }
            }
        }

        /// <summary>
        /// Each subkey under the custom Guid is one user collection, named by its own Guid.
        /// </summary>
        private void LoadCustomRepositories()
        {
            CustomRepositories.Clear();

            string[] customRepositoryItems;

            using (RegistryKey repository = Registry.CurrentUser.CreateSubKey(@"Software\StartComp\Repositories\" + RepositoryInfo.GuidCustom))
            {
                customRepositoryItems = repository.GetSubKeyNames();
            }

            for (int i = 0; i < customRepositoryItems.Count(); i++)
            {
                RepositoryCustom repositoryCustom = null;
                string repositoryItemKeyName = @"Software\StartComp\Repositories\" + RepositoryInfo.GuidCustom + @"\" + customRepositoryItems[i];

                using (RegistryKey repositoryItemKey = Registry.CurrentUser.OpenSubKey(repositoryItemKeyName))
                {
                    // Subkey names must parse as Guids; any other name throws.
                    repositoryCustom =
                        new RepositoryCustom(new Guid(customRepositoryItems[i]));
                    repositoryCustom.Name = (string)repositoryItemKey.GetValue(@"Name", String.Empty);
                    repositoryCustom.ImageLink =
                        (string)repositoryItemKey.GetValue(@"Image", String.Empty);
                    repositoryCustom.IsVisible = ((int)repositoryItemKey.GetValue(
                        @"IsVisible", 1) == 1 ? true : false);
                    repositoryCustom.SortColumn = (int)repositoryItemKey.GetValue(@"SortColumn", 0);
                    repositoryCustom.SortOrder = (System.Windows.Forms.SortOrder)repositoryItemKey.GetValue(@"SortOrder", System.Windows.Forms.SortOrder.Ascending);
                    repositoryCustom.View = (System.Windows.Forms.View)repositoryItemKey.GetValue(@"View", System.Windows.Forms.View.Details);
                }

                CustomRepositories.Add(new Guid(customRepositoryItems[i]), repositoryCustom);
            }

            // Reorder the custom repositories
            Dictionary<Guid, IRepository> sortedDict = new Dictionary<Guid, IRepository>(customRepositories);

            var items = from pair in sortedDict
                        orderby pair.Value.Name ascending
                        select pair;

            customRepositories.Clear();
            // items is a lazy query, yet it reads the snapshot in sortedDict, so clearing
            // customRepositories does not change it. Each ElementAt runs the query again, so this
            // loop is quadratic in the number of collections.
            for (int i = 0; i < items.Count(); i++)
            {
                customRepositories.Add(items.ElementAt(i).Key, items.ElementAt(i).Value);
            }
            sortedDict.Clear();
        }

        /// <summary>
        /// Writes back only the four display settings; the enum values are stored as ints so the
        /// load casts get DWORDs.
        /// </summary>
        private void SaveBaseRepositories()
        {
            using (RegistryKey repository = Registry.CurrentUser.CreateSubKey(@"Software\StartComp\Repositories\"))
            {
                foreach (Repository baseRepo in BaseRepositories.Keys)
                {
                    Guid repositoryGuid = RepositoryInfo.StdRepositoriesDictEG[baseRepo];
                    using (RegistryKey repositoryItem = repository.CreateSubKey(repositoryGuid.ToString()))
                    {
                        repositoryItem.SetValue(@"IsVisible",
                            (BaseRepositories[baseRepo].IsVisible == true ? 1 : 0));
                        repositoryItem.SetValue(@"SortColumn",
                            BaseRepositories[baseRepo].SortColumn);
                        repositoryItem.SetValue(@"SortOrder",
                            (int)BaseRepositories[baseRepo].SortOrder);
                        repositoryItem.SetValue(@"View",
                            (int)BaseRepositories[baseRepo].View);
                    }
                }
            }
        }

        private void SaveCustomRepositories()
        {
            using (RegistryKey repository = Registry.CurrentUser.CreateSubKey(@"Software\StartComp\Repositories\" + RepositoryInfo.GuidCustom))
            {
                foreach (Guid guid in CustomRepositories.Keys)
                {
                    using (RegistryKey repositoryItem = repository.CreateSubKey(guid.ToString()))
                    {
                        repositoryItem.SetValue(@"Name", CustomRepositories[guid].Name);
                        // A null image link is stored as an empty string, because SetValue rejects
                        // null.
                        repositoryItem.SetValue(@"Image", (CustomRepositories[guid].ImageLink == null ?
                            String.Empty : CustomRepositories[guid].ImageLink));
                        repositoryItem.SetValue(@"IsVisible", (CustomRepositories[guid].IsVisible == true ? 1 : 0));
                        repositoryItem.SetValue(@"SortColumn", CustomRepositories[guid].SortColumn);
                        repositoryItem.SetValue(@"SortOrder", (int)CustomRepositories[guid].SortOrder);
                        repositoryItem.SetValue(@"View", (int)CustomRepositories[guid].View);
                    }
                }
            }
        }
    }
}
