/*
 * Builds the composite grid view model that shows one task's elements together with the elements
 * visible to it from elsewhere. Sections come in a fixed order: first the root tasks of loaded
 * external components, then the task's logical ancestors from outermost to immediate parent, then
 * the task itself. Each section gets a TaskItemHierarchyBuilder whose first display index
 * continues where the previous section's items ended, so numbering runs on without a break across
 * sections. Only the current task's section is built with editable rows, and the caller's delegate
 * picks which element manager of each task supplies the rows.
 */
#region Imports
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Project;
using TorriMex.Studio.Repositories.CRR;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Validation;
using com.torrimex.util;

#endregion

namespace TorriMex.Studio.Program
{
    public class TaskCompositeViewModelFactory
    {
        /// <summary>
        /// Picks the element manager whose items form a task's section; it is called for the
        /// current task, for every logical ancestor and for each qualifying component root task.
        /// </summary>
        public delegate TaskMultipleElementManager SourceCollectionDelegate(Task task);


        public static MultipleElementManagerViewModelComposite Create(Task task, SourceCollectionDelegate sourceCollectionDelegate, System.Predicate<object> filter)
        {
            return Create(task, sourceCollectionDelegate, filter, null);
        }

        /// <summary>
        /// When a composite is passed in, the new section view models are appended after whatever
        /// it already holds; when it is null a fresh one is created. In both cases its edit
        /// strategy and group predicate are replaced.
        /// </summary>
        public static MultipleElementManagerViewModelComposite Create(Task task, SourceCollectionDelegate sourceCollectionDelegate, System.Predicate<object> filter, MultipleElementManagerViewModelComposite multipleElementManagerViewModelComposite)
        {
            List<ICollectionView> viewModels = CreateViewModels(task, sourceCollectionDelegate, filter);
                        
            if (multipleElementManagerViewModelComposite == null) {
                multipleElementManagerViewModelComposite = new MultipleElementManagerViewModelComposite();
            }

            foreach (var viewModel in viewModels) {
                multipleElementManagerViewModelComposite.Add(viewModel as IMultipleElementManagerViewModel);
            }

            // The strategy receives the composite's GetCompositeView method rather than a view, so
            // the view is fetched when an edit actually happens.
            ICompositeEditingStrategy editStrategy = new TaskCompositeEditingStrategy(multipleElementManagerViewModelComposite.GetCompositeView);
            multipleElementManagerViewModelComposite.EditStrategy = editStrategy;
            // Task header rows are treated as group rows; the null check keeps empty entries from
            // matching.
            multipleElementManagerViewModelComposite.IsGroupPredicate = x => x != null && x is TaskHeader;

            return multipleElementManagerViewModelComposite;
        }

		/// <summary>
		/// Counts the rows of the current task and of each logical ancestor up to the root, but not
		/// the component sections that Create also shows. For a task with 2 items whose parent has
		/// 3 and grandparent 4, the result is 9.
		/// </summary>
		public static int ItemsCount(Task task, SourceCollectionDelegate SourceCollectionDelegate)
		{
            int count = SourceCollectionDelegate(task).DataElementCollection.Items.Count;

			while (task.LogicalParent != null)
			{
				task = task.LogicalParent;
                count += SourceCollectionDelegate(task).DataElementCollection.Items.Count;
			}
			return count;
		}

        
        private static List<TaskMultipleElementManager> GetParentElementManagers(Task task, SourceCollectionDelegate sourceCollectionDelegate)
        {
            List<TaskMultipleElementManager> parentItemList = new List<TaskMultipleElementManager>();

            // Walks up from the immediate parent, so the list is ordered nearest ancestor first
            // and ends with the root task.
            while (task.LogicalParent != null)
            {
                task = task.LogicalParent;
                TaskMultipleElementManager parentItems = sourceCollectionDelegate(task);
                parentItemList.Add(parentItems);
            }
            return parentItemList;
        }

        private static List<TaskMultipleElementManager> GetComponentElementManagers(SourceCollectionDelegate sourceCollectionDelegate)
        {
            List<TaskMultipleElementManager> componentsItems = new List<TaskMultipleElementManager>();
            
            // Only external components that are loaded and have a positive global isn contribute,
            // each through its main program's root task.
            foreach (ComponentHeader component in ProjectManager.Instance.MainComponent.ComponentsRepository.Items.Where(x => x is ComponentHeader))
            {
                if (component != null && component.Type == CompTypes.CT_EXTERNAL && component.IsLoaded && component.GlobalIsn > 0)
                {
                    var componentTask = (ProjectManager.Instance.GetComponent(component.GlobalIsn) as Project.Component).MainProgram.RootTask;
                    TaskMultipleElementManager n = sourceCollectionDelegate(componentTask);
                    // Components whose manager has no items are left out, so they add no section
                    // and do not move the index offset.
                    if(n.DataElementCollection.Items.Count != 0)
                    {
                        componentsItems.Add(n);
                    }
                }
            }
            return componentsItems;
        }

        private static List<ICollectionView> CreateViewModels(Task currentTask, SourceCollectionDelegate sourceCollectionDelegate, System.Predicate<object> filter)
        {
            // Display numbering starts at 1 and advances by each section's item count. For
            // example, a component section of 3 items, a root ancestor of 4 and a parent of 2 give
            // first indexes 1, 4 and 8, and the current task starts at 10.
            int indexOffset = 1;
            List<ICollectionView> multipleElementManagerCollection = new List<ICollectionView>();
            List<TaskMultipleElementManager> collectionOrder = new List<TaskMultipleElementManager>();
            
            List<TaskMultipleElementManager> componentManagers = GetComponentElementManagers(sourceCollectionDelegate);
            collectionOrder.AddRange(componentManagers);

            foreach (var componentElementManager in componentManagers)
            {

                // tasks loaded in target components will have no parent or ancestors.
                // therefore will have in-component indexes that start from 1.
                // so indexing for these elements will reuquire the tricky indexingOffset
                var componentIndexingStrategy = new TaskItemHierarchyBuilder(componentElementManager, filter, indexOffset, true);
                multipleElementManagerCollection.Add(new MultipleElementManagerViewModel(componentElementManager, componentIndexingStrategy));
                
                // indexOffset needs to always increase in size, for it to make sense.
                indexOffset += componentElementManager.Items.Count;
            }

            List<TaskMultipleElementManager> ancestorManagers = GetParentElementManagers(currentTask, sourceCollectionDelegate);
            // Reversed so the outermost ancestor is shown first and the immediate parent last,
            // directly before the current task.
            ancestorManagers.Reverse();
            collectionOrder.AddRange(ancestorManagers);

            foreach (var ancestorElementManager in ancestorManagers)
            {
                var ancestorsIndexingStrategy = new TaskItemHierarchyBuilder(ancestorElementManager, filter, indexOffset, true);
                multipleElementManagerCollection.Add(new MultipleElementManagerViewModel(ancestorElementManager, ancestorsIndexingStrategy));

                // indexOffset needs to always increase in size, for it to make sense.
                indexOffset += ancestorElementManager.Items.Count;
            }

            // The current task's section is added last and is the only one built with
            // createReadOnlyItems false, so only its non-header rows can be edited.
            TaskMultipleElementManager currentElementManager = sourceCollectionDelegate(currentTask);
            var currentIndexingStrategy = new TaskItemHierarchyBuilder(currentElementManager, filter, indexOffset, false);
            var currentElementManagerViewModel = new MultipleElementManagerViewModel(currentElementManager, currentIndexingStrategy);
            multipleElementManagerCollection.Add(currentElementManagerViewModel);
            return multipleElementManagerCollection;
        }

    }
}
