/*
 * Repository screen for a component's programs, whose rows are TaskHeader items. The constructor
 * installs a column builder that makes most columns read-only on the row with display index 1. It
 * also binds PickItemCommand and subscribes to the view model's AfterChange so that ProgramDeleted
 * is raised when a row is removed. The GenerateProgram command is handled here: it opens a modal
 * generation dialog for the current program and then refreshes that row. Changing the selection by
 * clicking updates ExecutionManager.ProgramToRun. UnregisterEventHandlers removes the AfterChange
 * handler.
 */
using System.Collections;
using System.Collections.Specialized;
using System.Globalization;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using log4net;
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.GenerateProgram;
using TorriMex.Studio.Project;

namespace TorriMex.Studio.Repositories.Programs
{
	public class ProgramsRepositoryScreen : RepositoryPresenter
	{
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public delegate void ProgramDeletedDelegate(int programIsn);

		/// <summary>
		/// Subscribers receive the ISN of the removed program.
		/// </summary>
		public event ProgramDeletedDelegate ProgramDeleted;

		public ProgramsRepositoryScreen(ComponentBase componentBase)
		{
			this.ColumnBuilder = new ProgramRepositoryColumnBuilder();
			var cmdToItemEntity = new CommandBinding(
				CommonCommands.PickItemCommand,
				PickItemExecute,
				PickItemCanExecute);
			this.CommandBindings.Add(cmdToItemEntity);

			this.DisplayPickItemButton = true;
			// Rows come from the given component's ProgramsRepository. The DataContext must be a
			// MultipleElementManagerViewModel, because the cast on the next line and
			// UnregisterEventHandlers both depend on it.
			this.DataContext = new RepositoryViewModelFactory(componentBase.ProgramsRepository).CreateViewModel();
			((MultipleElementManagerViewModel)this.DataContext).AfterChange += ProgramsRepositoryScreen_AfterChange;
		}

		private void ProgramsRepositoryScreen_AfterChange(object sender, CollectionChangeEventArgs e)
		{
			if (e.Action == NotifyCollectionChangedAction.Remove)
			{
				// Only the first element of the changeset is reported, even when the removal
				// includes more items.
				if (ProgramDeleted != null) ProgramDeleted((((ITableElement)e.Changeset[0])).Isn);
			}
		}

		protected override string GetElementDescription(object element)
		{
			// The text uses the display index, not the ISN. For example, a task shown at index 3
			// named Orders gives "Task 3 - Orders".
			return string.Format("Task {0} - {1}", this.MultipleElementManager.DataElementCollection.Isn2DisplayIdx(((ITableElement)element).Isn), ((TaskHeader)element).Name);
		}

		public void PickItemCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Picking is allowed only when the command parameter is a TaskHeader.
			e.CanExecute = e.Parameter != null && e.Parameter is TaskHeader;
		}

		public void PickItemExecute(object sender, ExecutedRoutedEventArgs e)
		{
			// The edit in progress is ended before the pick, so the picked item is in its
			// committed state.
			StopEdit(true);
			BeforePickItem(e.Parameter);
			OnItemPicked();
		}

		public override void HandleCommand(CommandType command)
		{

			if (command.ID == StudioCommand.GenerateProgram)
			{
				int itemIndex = MultipleElementManager.DataElementCollection.Isn2Idx(((TaskHeader)(object)MultipleElementManagerViewModel.CurrentTableElement).Isn);
				var programGenerationParameters = new GenerateProgram.ProgramGenerationParameters();
				// Isn2Idx gives a zero-based index, and InitDataForPrg receives it plus one. For
				// example, the first program, at index 0, is passed as 1.
				programGenerationParameters.InitDataForPrg(itemIndex + 1); //set the relevant program.

				var generateProgramScreen = new GenerateProgramScreen
				{
					Title = Properties.Resources.GenerateProgram_s,
					DataContext = programGenerationParameters,
				};

				var dialogWin = new DialogWindow(generateProgramScreen, ProjectManager.VsMainWindow);
				log.Debug("Opening APG dialog.");
				// The call blocks until the generation dialog closes. Only after that is the
				// current row reloaded from the DLL and the view refreshed.
				dialogWin.ShowDialog();
				log.Debug("APG dialog closed.");
				MultipleElementManager.DataElementCollection.RefreshDataLineByIsn(((TaskHeader)(object)MultipleElementManagerViewModel.CurrentTableElement).Isn);
				((System.ComponentModel.ICollectionView)MultipleElementManagerViewModel).Refresh();
			}
			else
			{
				base.HandleCommand(command);
			}
		}

		public override bool IsCommandVisible(CommandType command)
		{
			if (command.ID == StudioCommand.GenerateProgram)
			{
				// Generate Program is always visible here. CanExec alone decides whether it is
				// enabled.
				return true;
			}
			else
			{
				return base.IsCommandVisible(command);
			}
		}

		public override bool CanExec(CommandType command, IUIContext context)
		{
			if (command.ID == StudioCommand.GenerateProgram)
			{
				bool result = false;
				// The command is enabled only for a selected TaskHeader that is not the main
				// program.
				if (MultipleElementManagerViewModel.CurrentTableElement is TaskHeader
					&& !(MultipleElementManagerViewModel.CurrentTableElement as TaskHeader).IsMainProgram)
				{
					result = true;
				}
				return result;
			}
			else
			{
				return base.CanExec(command, context);
			}
		}

		public override void UnregisterEventHandlers()
		{
			((MultipleElementManagerViewModel)this.DataContext).AfterChange -= ProgramsRepositoryScreen_AfterChange;
			base.UnregisterEventHandlers();
		}

		protected override void OnSelectionChanged(IList newSelection)
		{
			// CurrentItem will be set only if the user has clicked on the item.
			if (this.BaseDataGrid.CurrentItem is HierarchyItemView)
			{
				HierarchyItemView cur = (HierarchyItemView)this.BaseDataGrid.CurrentItem;
				// A header row sets ProgramToRun to 0. Other rows convert their display index to
				// an ISN through the main component's ProgramsRepository.
				int isn = (cur.IsHeader ? 0 : ProjectManager.Instance.MainComponent.ProgramsRepository.DisplayIdx2Isn(cur.DisplayIndex));
				ProjectManager.Instance.ExecutionManager.ProgramToRun = isn;
			}
			base.OnSelectionChanged(newSelection);
		}

		private class ProgramRepositoryColumnBuilder : AttributeAwareColumnBuilder
		{
			protected override void CustomizeColumn(DataGridColumn column, ColumnInfo columnInfo)
			{
				base.CustomizeColumn(column, columnInfo);
				// TextBlock columns and the Comment column never get the read-only binding, so
				// they keep their normal read-only state.
				if ((columnInfo.ControlType != ControlTypes.TextBlock) && (columnInfo.RelatedPropertyInfo.Name != "Comment"))
				{
					// The binding reads each row's DisplayIndex, so whether the column is
					// read-only is decided row by row.
					var bind = new Binding("DisplayIndex");
					bind.Converter = new ProgramRepositoryReadonlyConverter();
					BindingOperations.SetBinding(column, DataGridColumn.IsReadOnlyProperty, bind);
				}
			}
		}

		private class ProgramRepositoryReadonlyConverter : IValueConverter
		{
			public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
			{
				// The value must be a boxed int. Only display index 1 makes the column read-only.
				return (int)value == 1;
			}

			public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
			{
				// The binding is one-way, so converting back is not supported.
				throw new System.NotSupportedException();
			}
		}
	}
}
