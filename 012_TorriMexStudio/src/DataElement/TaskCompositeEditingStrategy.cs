/*
 * Decides which editing actions a composite view allows. Most operations go to the composite's
 * current view model, and they are allowed only when that view model is the last one in the
 * composite. TaskHeader rows are never editable or deletable, and filtering is never offered.
 */
using TorriMex.Common.ViewModel;
using TorriMex.Studio.Repositories;
using TorriMex.Studio.Repositories.Programs;


namespace TorriMex.Studio.DataElement
{
	public class TaskCompositeEditingStrategy : ICompositeEditingStrategy
	{
		public delegate CompositeView CompositeViewDelegate();

		private CompositeView compositeView;

		public TaskCompositeEditingStrategy(CompositeViewDelegate compositeViewDelegate)
		{
			// The delegate runs once here, so the strategy keeps the view it returned for its
			// whole life.
			this.compositeView = compositeViewDelegate();
		}
        private CompositeView CompositeView
        {
            get { return compositeView; }
        }

        private IMultipleElementManagerViewModel CurrentViewModel
        {
            get
            {
                // A plain cast, so a current view model of another type makes this throw.
                return (IMultipleElementManagerViewModel)compositeView.CurrentViewModel;
            }
        }

		private bool CanEditViewModel()
		{
			return compositeView.IsLastViewModel();
		}

        private bool CanEditViewModel(IIndexedCollectionView viewModel)
        {
            return compositeView.IsLastViewModel(viewModel);
        }

        public bool CanFilter
        {
            get { return false; }
        }

        public bool CanGroup
		{
			get
			{
                // Short-circuit order matters: the current view model is only cast and asked once
                // the last-view-model check passes.
                return CanEditViewModel() && CurrentViewModel.CanGroup;
			}
		}

		public bool CanSort
		{
			get
			{
                return CanEditViewModel() && CurrentViewModel.CanSort;
			}
		}

		public bool CanAddNew
		{
			get
			{
                return CanEditViewModel() && CurrentViewModel.CanAddNew;
            }
		}

		public bool CanCancelEdit
		{
			get
			{
                return CanEditViewModel() && CurrentViewModel.CanCancelEdit;
            }
		}

		public bool CanRemove
		{
			get
			{
                return CanEditViewModel() && CurrentViewModel.CanRemove;
            }
		}

		public bool CanEditItem(object item)
		{
			if (item is TaskHeader)
				return false;

			// The view model is looked up for the item itself, which need not be the current one;
			// a null lookup makes the item uneditable.
			var viewModel = (IMultipleElementManagerViewModel)compositeView.GetViewModel(item);

			return viewModel != null &&
				CanEditViewModel(viewModel) && viewModel.CanEditItem(item);
		}

		public bool CanEditable
		{
			get { return true; }
		}

		public bool CanDeleteCurrentLine()
		{
            // Unlike the other checks, this reads CurrentViewModel before the last-view-model
            // test, so it needs a current view model of the right type.
            if (CurrentViewModel.CurrentTableElement is TaskHeader)
                return false;

			return this.CanEditViewModel() ? this.CurrentViewModel.CanDeleteCurrentLine() : false;
		}

		public bool CanCreateHeaderLineAfterCurrentLine()
		{
            return this.CanEditViewModel() ? this.CurrentViewModel.CanCreateHeaderLineAfterCurrentLine() : false;
		}

		public bool CanCreateLineAfterCurrentLine()
		{
            return this.CanEditViewModel() ? this.CurrentViewModel.CanCreateLineAfterCurrentLine() : false;
		}

		public bool CanCreateHeaderLineBeforeCurrentLine()
		{
            return this.CanEditViewModel() ? this.CurrentViewModel.CanCreateHeaderLineBeforeCurrentLine() : false;
		}

		public bool CanCreateLineBeforeCurrentLine()
		{
            return this.CanEditViewModel() ? this.CurrentViewModel.CanCreateLineBeforeCurrentLine() : false;
		}


		public bool CanExecuteChecker()
		{
            return this.CanEditViewModel() ? this.CurrentViewModel.CanExecuteChecker() : false;
		}

	}
}
