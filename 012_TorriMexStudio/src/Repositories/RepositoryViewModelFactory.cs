/*
 * Creates the view model for a repository screen: a RepositoryViewModel over the stored
 * repository, optionally filtered, whose group predicate marks folders. The parameterless overload
 * passes a null filter. CreateHierarchyBuilder makes a RepositoryItemHierarchyBuilder for the same
 * repository and filter.
 */
using TorriMex.Common.ViewModel;
using TorriMex.Studio.DataElement;
using System;

namespace TorriMex.Studio.Repositories
{
    internal class RepositoryViewModelFactory
    {
        protected RepositoryBase Repository
        {
            get;
            private set;
        }

        public RepositoryViewModelFactory(RepositoryBase repository)
        {
            this.Repository = repository;
        }

        protected virtual IItemHierarchyBuilder CreateHierarchyBuilder(Predicate<object> filter)
        {
            return new RepositoryItemHierarchyBuilder(Repository, filter);
        }

        public virtual MultipleElementManagerViewModel CreateViewModel()
        {
            return CreateViewModel(null);
        }

        public virtual MultipleElementManagerViewModel CreateViewModel(Predicate<object> filter)
        {
            return new RepositoryViewModel(Repository, filter)
            {
                IsGroupPredicate = x => x is Folder,
            };
        }
    }
}
