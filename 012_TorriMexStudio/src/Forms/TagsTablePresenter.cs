/*
 * Supplies the content of an items-editing dialog for a table of MergeParam rows (tags). It adds
 * Cancel, OK and Select New Tags buttons to the base buttons and binds the extra command. Select
 * New Tags opens a template-tag picker and inserts a new row after the current one, named after
 * the pick. Every command result is passed on to the merge data manager, and zoom requests get
 * extra data chosen by zoom type.
 */
using System.Windows.Input;
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Project;
using com.torrimex.util;
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Forms
{
	internal class TagsTablePresenter : ItemsEditingDialogContentProvider
	{
		/// <summary>
		/// Static, so every presenter shares one command instance; each instance binds it to its
		/// own handlers in AddCommandBindings.
		/// </summary>
		public static RoutedCommand SelectNewTagsCommand = new RoutedCommand("SelectNewTag", typeof(TagsTablePresenter));

		/// <summary>
		/// Orders (ids) of the dialog's own buttons, named by the key that presses each. Select New
		/// Tags follows Create (1) and Delete (2) on the left; on the right a higher order stands
		/// further right, so Cancel is the rightmost, as in the other dialogs.
		/// </summary>
		private static class DialogResult
		{
			public const int CtrlL = 3;
			public const int EnterToOk = int.MaxValue - 2;
			public const int EscToCancel = int.MaxValue - 1;
		}

		public TagsTablePresenter(IColumnBuilder columnBuilder) : base(columnBuilder) {}

		public override void AddButtons()
		{
			// The base buttons (Create and Delete, per the order comment) are added first, and the
			// three below follow them.
			base.AddButtons();
			ButtonsData.Add(new DialogButtonData(DialogResult.EscToCancel,
											  DockSide.Right,
											  Properties.Resources.Cancel_s,
											  CommonCommands.CancelCommand,
											  true,
											  true));

			ButtonsData.Add(new DialogButtonData(DialogResult.EnterToOk,
											  DockSide.Right,
											  Properties.Resources.Ok_s,
											  CommonCommands.AcceptCommand,
											  false,
											  true));

			ButtonsData.Add(new DialogButtonData(DialogResult.CtrlL,
											  DockSide.Left,
											  Properties.Resources.SelectNewTags_s,
											  SelectNewTagsCommand,
											  false,
											  false) { IsCommandBound = true });
		}

		public override void AddCommandBindings()
		{
			// This binding is added before the base bindings, so it comes ahead of them in the
			// collection.
			CommandBindings.Add(new CommandBinding(SelectNewTagsCommand, SelectNewTags_Executed,
												 SelectNewTags_CanExecute));

			base.AddCommandBindings();
		}

		protected override object GetZoomExtraData(ZoomType zoomType)
		{
			// ModifyPicture gets the storage attribute of the field that defines the current row's
			// variable, or ALPHA when no defining field is found. SelectNewTags gets the manager
			// itself, and every other zoom type gets the current row's task. Each branch that
			// reads the row casts it to MergeParam.
			if (zoomType == ZoomType.ModifyPicture)
			{
				Fld definingFld = ((MergeParam)MultipleElementManagerViewModel.CurrentTableElement).Variable.DefiningFld();
				if (definingFld != null)
					return definingFld.Attr;

				return StorageAttributeType.ALPHA;
			}

			if (zoomType == ZoomType.SelectNewTags)
				return MultipleElementManagerViewModel.MultipleElementManager;

			return ((MergeParam)MultipleElementManagerViewModel.CurrentTableElement).Task;
		}

		public override CommandResult ExecuteCommand(DialogWindow d, ICommand cmd)
		{
			// The base runs the command first, and its result is then handed to the merge data
			// manager, so the collection is updated after every command, including Cancel and OK.
			var result = base.ExecuteCommand(d, cmd);
			((MergeDataMultipleElementManager)Data).UpdateCollection(result);
			return result;
		}

		private void SelectNewTags_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			MergeParam currItem = (MergeParam)MultipleElementManagerViewModel.CurrentTableElement;
			// The picker is built from the manager's task and the merge data's parent Isn, with a
			// text search filter.
			var customSelectionDialog = new SelectNewTemplateTagDialog(((TaskMultipleElementManager)MultipleElementManager).Task, ((MergeDataMultipleElementManager)MultipleElementManagerViewModel.MultipleElementManager).ParentIsn, new Dialog.Filters.TextSearchFilterFactory());
			// A row is added only when the picker is accepted and an item is selected; the new row
			// goes right after the current item and takes the selected string as its display name.
			if (customSelectionDialog.ShowDialog() == true)
			{
				if (customSelectionDialog.SelectedItem != null)
				{
					MergeParam newItem =
					   (MergeParam)
					   MultipleElementManagerViewModel.CreateLine(InsertLocation.AfterCurrentItem, null);
					newItem.DisplayName = (string)customSelectionDialog.SelectedItem;
				}
			}
			// The picker's manager is closed on every path, whether the picker was accepted or
			// not.
			customSelectionDialog.templateTagMultipleElementViewModel.MultipleElementManager.Close();
			// Marked handled so the command stops routing here.
			args.Handled = true;
		}

		private void SelectNewTags_CanExecute(object sender, CanExecuteRoutedEventArgs args)
		{
			// The command is enabled whenever a sender is present; the event is marked handled in
			// every case, so no outer binding decides.
			if (sender != null)
				args.CanExecute = true;
			args.Handled = true;
		}

	}
}
