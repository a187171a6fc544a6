using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms.Dialog.Filters;
using TorriMex.Studio.Forms.Dialog.Web.GenerateWebApplication;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property;
using TorriMex.Studio.Repositories;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Repositories.CRR;
using TorriMex.Studio.Repositories.Programs;

namespace TorriMex.Studio.Forms.Dialog
{
	/// <summary>
	/// Creates view models that will allow selection of Magic objects of the given type.
	/// </summary>
	/// <remarks>
	/// This class encapsulates all Studio logic required to create view models for components support Magic object selection.
	/// It is used by <see cref="ComponentsSupportedMagicObjectSelectionDialog" />.<br/>
	/// The primary purpose of separating this logic is to remove business logic from <see cref="ComponentsSupportedMagicObjectSelectionDialog" />,
	/// and to to minimize the changes to it as much as possible, in order to keep it compilable against older builds of Studio.
	/// This allows level 3 APIs to backport fixes and features for selecting different object types 
	/// for backward compatibility releases of Studio, without breaking the compilation of their build.
	/// </remarks>
	public class ComponentsSupportedMagicObjectsViewModelFactory
	{
		/// <summary>
		/// Builds one composite view model from the main component and every loaded task component
		/// that exposes items, then applies one filter and the editing strategy to all of them.
		/// </summary>
		public MultipleElementManagerViewModelComposite CreateViewModel(DllObjectType dllObjectType,
			Predicate<object> filter, IFilterFactory filterFactory, Predicate<object> canSelectItem, ICompositeEditingStrategy editingStrategy, object extraData)
		{
			bool isProgramSelectionPickList = editingStrategy is ProgramSelectionDialogEditingStrategy;
			List<ICollectionView> viewModels = CreateViewModelsForAllLoadedCompoenents(dllObjectType, filter, canSelectItem, isProgramSelectionPickList, extraData);
			var viewModel = new MultipleElementManagerViewModelComposite();
			foreach (var iViewModel in viewModels)
			{
				viewModel.Add((IMultipleElementManagerViewModel)iViewModel);
			}
			viewModel.SetFilter(filterFactory.CreateFilter());
			// Folders are shown as group rows rather than as selectable items.
			viewModel.IsGroupPredicate = x => x is Repositories.Folder;
			viewModel.EditStrategy = editingStrategy;
			return viewModel;
		}

		private List<ICollectionView> CreateViewModelsForAllLoadedCompoenents(DllObjectType dllObjectType,
			Predicate<object> filter, Predicate<object> canSelectItem, bool isProgramSelectioPickList, object extraData)
		{
			var viewModels = new List<ICollectionView>();
			// Display indexes are 1-based unless the caller asks for a later start through
			// PickListDialogExtraData; zero or negative values keep the default of 1.
			int startIndex = 1;
            var pickListExtraData = extraData as PickListDialogExtraData;
            if (pickListExtraData != null && pickListExtraData.StartDisplayIndex > 0)
            {
                startIndex = pickListExtraData.StartDisplayIndex;
            }
            MultipleElementManager repository = (MultipleElementManager)ProjectManager.Instance.MainComponent.GetElementManager(dllObjectType, true);

			viewModels.Add(new MultipleElementManagerViewModel(repository, new ComponentItemHierarchyBuilder(repository, filter, startIndex, new ComponentItemHierarchyEnumerator((RepositoryBase)repository, null), null, isProgramSelectioPickList) { CanSelectItem = canSelectItem }));
			
			// Numbering runs on across components: if the main component has 5 items and starts at
			// 1, the first exposed component starts at 6.
			startIndex += repository.Items.Count;

			foreach (ComponentHeader comp in ProjectManager.Instance.MainComponent.ComponentsRepository.Items.Where(x => x is ComponentHeader))
			{
				// Only loaded task components are scanned; other component types and unloaded
				// components add nothing and take up no indexes.
				if (comp.Type == com.torrimex.util.CompTypes.MAGIC && comp.IsLoaded)
				{
                    ComponentBase component = ProjectManager.Instance.GetComponent(comp.GlobalIsn);
                    repository = (MultipleElementManager)component.CreateExposedRepository(dllObjectType);
				    var exposedCollection = ((Project.Component)component).GetExposedItemsCollection(ProjectManager.DllObjectTypetoMagicObjects(dllObjectType));
					var exposedItemsCount = exposedCollection.Items.Count;
					// A component with no exposed items gets no view model of its own.
					if (exposedItemsCount > 0)
					{
                        viewModels.Add(new MultipleElementManagerViewModel(repository, new ComponentItemHierarchyBuilder(repository, filter, startIndex, new ComponentItemHierarchyEnumerator((RepositoryBase)repository, comp), exposedCollection, isProgramSelectioPickList) { CanSelectItem = canSelectItem }));
					}
                    // The index advances by the exposed count, not by the size of the full
                    // repository, so each number matches a visible item.
                    startIndex += exposedItemsCount;
				}
			}
			return viewModels;
		}
	}
}
