/*
 * Creates and holds the application's repositories, and loads and saves their view settings in the
 * current user's registry. Built-in repositories are keyed by their Repository value and come from
 * a fixed GUID table. Custom ones are keyed by the GUID of their own subkey and reordered by name
 * after loading. Each repository keeps IsVisible, SortColumn, SortOrder and View as integer
 * values; the load methods read them with defaults and the save methods write them back. Loading
 * runs in the constructor, and saving happens only when SaveRepositories is called.
 */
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
    public class RepositoryManager : IRepositoryManager
    {
        /// <summary>
        /// One instance per built-in repository type, rebuilt by LoadBaseRepositories.
        /// </summary>
        private Dictionary<Repository, IRepository> baseRepositories = new Dictionary<Repository, IRepository>();
        private Dictionary<Guid, IRepository> customRepositories = new Dictionary<Guid, IRepository>();
        private static RepositoryManager instance;


        public RepositoryManager()
        {
            // A new manager therefore already reflects the registry. Calling LoadRepositories
            // again clears and rebuilds both dictionaries, so changes not yet saved are lost.
            this.LoadRepositories();
        }

        /// <summary>
        /// The manager shared by the whole application, created on first use.
        /// </summary>
        public static RepositoryManager Instance
        {
            // The first read constructs the manager, which loads both sets from the registry. The
            // public constructor can still create further, separate managers.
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

        public IRepository GetBaseRepository(Repository repository)
        {
            // The dictionary indexer throws KeyNotFoundException for a repository that is not
            // loaded.
            return this.BaseRepositories[repository];
        }

        public IRepository GetCustomRepository(Guid customRepository)
        {
            return this.CustomRepositories[customRepository];
        }

        private void LoadBaseRepositories()
        {
            BaseRepositories.Clear();

            // CreateSubKey opens or creates this key and each repository's subkey below it, so on
            // a first run no values exist and every setting takes its default.
            using (RegistryKey repositoriesKey = Registry.CurrentUser.CreateSubKey(@"Software\StartComp\Repositories\"))
            {
                foreach (Guid guid in RepositoryInfo.StdRepositoriesDictGE.Keys)
                {
                    using (RegistryKey repositoryKey = repositoriesKey.CreateSubKey(guid.ToString()))
                    {
                        var repoType = RepositoryInfo.StdRepositoriesDictGE[guid];
                        IRepository repo = null;

                        // The six listed categories share RepositoryStandard, which gets its GUID
                        // to tell them apart. A type without a case here throws
                        // UnrecoverableStateException and stops the load.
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

                        // Missing values default to visible, sort column 0, ascending order and
                        // Details view. Stored values are unboxed directly, so they must be
                        // integers as the save methods write them; e.g. a stored SortOrder of 2
                        // comes back as SortOrder.Descending.
                        repo.IsVisible = ((int)repositoryKey.GetValue(
                            @"IsVisible", 1) == 1 ? true : false);
                        repo.SortColumn = (int)repositoryKey.GetValue(@"SortColumn", 0);
                        repo.SortOrder = (System.Windows.Forms.SortOrder)repositoryKey.GetValue(@"SortOrder", System.Windows.Forms.SortOrder.Ascending);
                        repo.View = (System.Windows.Forms.View)repositoryKey.GetValue(@"View", System.Windows.Forms.View.Details);


                        // Add throws if two GUIDs in the table map to the same Repository value.
                        BaseRepositories.Add(repoType, repo);
                    }
                }
            }
        }

        private void LoadCustomRepositories()
        {
            CustomRepositories.Clear();

            string[] customRepositoryKeyNames;

            // Each subkey of the custom key is one user-defined repository named by its GUID; a
            // name that is not a GUID makes the Guid constructor below throw.
            using (RegistryKey customKey = Registry.CurrentUser.CreateSubKey(@"Software\StartComp\Repositories\" + RepositoryInfo.GuidCustom))
            {
                customRepositoryKeyNames = customKey.GetSubKeyNames();
            }

            for (int i = 0; i < customRepositoryKeyNames.Count(); i++)
            {
                RepositoryCustom repositoryCustom = null;
                string repositoryKeyName = @"Software\StartComp\Repositories\" + RepositoryInfo.GuidCustom + @"\" + customRepositoryKeyNames[i];

                using (RegistryKey repositoryKey = Registry.CurrentUser.OpenSubKey(repositoryKeyName))
                {
                    repositoryCustom =
                        new RepositoryCustom(new Guid(customRepositoryKeyNames[i]));
                    repositoryCustom.Name = (string)repositoryKey.GetValue(@"Name", String.Empty);
                    repositoryCustom.ImageLink =
                        (string)repositoryKey.GetValue(@"Image", String.Empty);
                    repositoryCustom.IsVisible = ((int)repositoryKey.GetValue(
                        @"IsVisible", 1) == 1 ? true : false);
                    repositoryCustom.SortColumn = (int)repositoryKey.GetValue(@"SortColumn", 0);
                    repositoryCustom.SortOrder = (System.Windows.Forms.SortOrder)repositoryKey.GetValue(@"SortOrder", System.Windows.Forms.SortOrder.Ascending);
                    repositoryCustom.View = (System.Windows.Forms.View)repositoryKey.GetValue(@"View", System.Windows.Forms.View.Details);
                }

                CustomRepositories.Add(new Guid(customRepositoryKeyNames[i]), repositoryCustom);
            }

            // Reorder the custom repositories
            Dictionary<Guid, IRepository> sortedDict = new Dictionary<Guid, IRepository>(customRepositories);

            // The query reads the sortedDict copy lazily, so customRepositories can be cleared
            // while the query is still in use; the copy is cleared only after the loop.
            var items = from pair in sortedDict
                        orderby pair.Value.Name ascending
                        select pair;

            customRepositories.Clear();
            // Pairs are re-added in ascending Name order: names "Tools" and "Apps" are added as
            // Apps, then Tools. Count and ElementAt run the sort again on each pass.
            for (int i = 0; i < items.Count(); i++)
            {
                customRepositories.Add(items.ElementAt(i).Key, items.ElementAt(i).Value);
            }
            sortedDict.Clear();
        }

        private void SaveBaseRepositories()
        {
            using (RegistryKey repositoriesKey = Registry.CurrentUser.CreateSubKey(@"Software\StartComp\Repositories\"))
            {
                foreach (Repository baseRepo in BaseRepositories.Keys)
                {
                    // StdRepositoriesDictEG maps each type back to the GUID that
                    // LoadBaseRepositories read it from, so settings land in the same subkey.
                    Guid repositoryGuid = RepositoryInfo.StdRepositoriesDictEG[baseRepo];
                    using (RegistryKey repositoryKey = repositoriesKey.CreateSubKey(repositoryGuid.ToString()))
                    {
                        // Booleans are stored as 1 or 0 and enums as their int value, the forms
                        // that the load methods unbox.
                        repositoryKey.SetValue(@"IsVisible",
                            (BaseRepositories[baseRepo].IsVisible == true ? 1 : 0));
                        repositoryKey.SetValue(@"SortColumn",
                            BaseRepositories[baseRepo].SortColumn);
                        repositoryKey.SetValue(@"SortOrder",
                            (int)BaseRepositories[baseRepo].SortOrder);
                        repositoryKey.SetValue(@"View",
                            (int)BaseRepositories[baseRepo].View);
                    }
                }
            }
        }

        private void SaveCustomRepositories()
        {
            using (RegistryKey customKey = Registry.CurrentUser.CreateSubKey(@"Software\StartComp\Repositories\" + RepositoryInfo.GuidCustom))
            {
                foreach (Guid guid in CustomRepositories.Keys)
                {
                    using (RegistryKey repositoryKey = customKey.CreateSubKey(guid.ToString()))
                    {
                        repositoryKey.SetValue(@"Name", CustomRepositories[guid].Name);
                        // SetValue rejects a null value, so a missing image link is stored as an
                        // empty string.
                        repositoryKey.SetValue(@"Image", (CustomRepositories[guid].ImageLink == null ?
                            String.Empty : CustomRepositories[guid].ImageLink));
                        repositoryKey.SetValue(@"IsVisible", (CustomRepositories[guid].IsVisible == true ? 1 : 0));
                        repositoryKey.SetValue(@"SortColumn", CustomRepositories[guid].SortColumn);
                        repositoryKey.SetValue(@"SortOrder", (int)CustomRepositories[guid].SortOrder);
                        repositoryKey.SetValue(@"View", (int)CustomRepositories[guid].View);
                    }
                }
            }
        }
    }
}
