using System;
using System.Collections.Generic;
using StartComp.Data.Base;

namespace StartComp.Data.Interfaces
{
    /// <summary>
    /// Interface to implement a repository manager.
    /// </summary>
    public interface IRepositoryManager
    {
        /// <summary>
        /// Gets the built-in repositories.
        /// </summary>
        Dictionary<Repository, IRepository> BaseRepositories { get; }

        /// <summary>
        /// Gets the custom repositories.
        /// </summary>
        Dictionary<Guid, IRepository> CustomRepositories { get; }

        /// <summary>
        /// Loads all repositories.
        /// </summary>
        void LoadRepositories();

        /// <summary>
        /// Saves all repositories.
        /// </summary>
        void SaveRepositories();

        /// <summary>
        /// Gets a repository of type Base.Repository.
        /// </summary>
        /// <param name="repository">The Base.Repository value.</param>
        /// <returns>An IRepository instance.</returns>
        IRepository GetBaseRepository(Repository repository);

        /// <summary>
        /// Gets a repository of type System.Guid.
        /// </summary>
        /// <param name="customRepository">The GUID of the custom repository.</param>
        /// <returns>An IRepository instance.</returns>
        IRepository GetCustomRepository(Guid customRepository);
    }
}
