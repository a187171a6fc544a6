/*
 * Tabbed presenter for one program's task views, with the Program property supplying the data
 * behind it. Dirty checks, reloads, saves and checker runs are handed to that program, so Program
 * must be set before any of them is used. Navigation commands pick a tab by its resource title. On
 * load the presenter announces its current selection through NewSelectionEvent.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Navigation;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation.CheckerResults;

namespace TorriMex.Studio.Program
{
	public class TaskTabbedPresenter : TabbedPresenter
	{
		private Program program;
		public Program Program
		{
			get { return program; }
			set { program = value; }
		}

		public TaskTabbedPresenter()
		{
			Loaded += TaskTabbedPresenter_Loaded;
		}

		public virtual void TaskTabbedPresenter_Loaded(Object sender, RoutedEventArgs e)
		{
			RaiseEvent(new NewSelectionEventArgs(PresenterBase.NewSelectionEvent, SelectedItems));
		}

		#region PresenterBase Implementing Methods
		
		public override Boolean IsDocDataDirty()
		{
			return program.IsDocDataDirty();
		}

		public override void ReloadDocData(Boolean isClosing)
		{
			// Any pending grid edit in the current tab, whether it is a multiple-element or a
			// varying-items presenter, is cancelled before the program reloads.
			var mElemManagerPresenter = CurrentPresenter as MultipleElementsManagerPresenterBase;
			if (mElemManagerPresenter != null)
				mElemManagerPresenter.BaseDataGrid.CancelEdit();
			else
			{
				var varyingPresenter = CurrentPresenter as VaryingItemsPresenter;
				if (varyingPresenter != null)
					varyingPresenter.BaseDataGrid.CancelEdit();
			}
			this.Program.ReloadDocData(isClosing);
		}

		public override void SaveDocData(out int saveCanceled)
		{
			// The base save runs first, then the program itself is saved.
			base.SaveDocData(out saveCanceled);
			program.Save();
		}

		public override void OnPresenterDataChanged(DataChangeEventArgs eventArgs)
		{
			// Only the main program passes data changes on through the base handler; other
			// programs just refresh their display bindings.
			if (Program.IsMainProgram)
			{
				base.OnPresenterDataChanged(eventArgs);
			}
			else
			{
				RefreshDisplayBindings(eventArgs);
			}
		}

		protected override void OnCurrentChanged()
		{
			if (CurrentPresenter != null)
			{
				// The newly current tab is initialized before the base class reacts to the change.
				CurrentPresenter.Init();
			}
			base.OnCurrentChanged();
		}

		#endregion

		#region CommandHandler Implementing Methods
		
		public override void HandleCommand(CommandType command)
		{
			switch (command.ID)
			{
				case StudioCommand.TaskGoToDataView:
					MoveToPresenter(Studio.Properties.Resources.DataView_s);
					break;
				case StudioCommand.TaskGoToLogic:
					MoveToPresenter(Studio.Properties.Resources.LogicView_s);
					break;
				case StudioCommand.TaskGoToUserEvents:
					MoveToPresenter(Studio.Properties.Resources.UserEventsView_s);
					break;
				case StudioCommand.TaskGoToRange:
					MoveToPresenter(Studio.Properties.Resources.Range_s);
					break;
				case StudioCommand.TaskGoToForms:
					MoveToPresenter(Studio.Properties.Resources.DisplayForms_s);
					break;
				case StudioCommand.TaskGoToIODevices:
					MoveToPresenter(Studio.Properties.Resources.IODevices_s);
					break;
				case StudioCommand.TaskGoToIOForms:
					MoveToPresenter(Studio.Properties.Resources.IOForms_s);
					break;
				default:
					base.HandleCommand(command);
					break;
			}
		}

		#endregion

		#region CheckerBase Implementing Methods

		public void ExecuteChecker(Task currentTask, ICheckerResultNode currentResultsNode, List<NavigationHintBase> navigationHints)
		{
			program.ExecuteChecker(currentTask, currentResultsNode, navigationHints);
			}
		
		#endregion


		public bool HasChildren()
		{
			// False when the presenter list is null or empty.
			return presenters != null && presenters.Count > 0;
		}
	}
}
