/*
 * Provides the dialog content for editing a form's HTML control rows. The grid is bound through a
 * MultipleElementManagerViewModel to a BrowserFormMultipleElementManager built for the parent
 * form. Three left-docked buttons open the form's HTML template in an editor, insert a row from a
 * pick-list of HTML tags, or close the dialog. The constructor saves the task state in the native
 * layer before the manager is created. ExecuteCommand reports the end of the dialog to the
 * manager. A nested column builder gives two of the grid's columns a per-row read-only state.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Forms.BrowserForm;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Property;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Program.Forms
{
	public class BrowserFormPresenter : ItemsEditingDialogContentProvider
	{
		public static readonly RoutedCommand SelectNewTagsCommand = new RoutedCommand( "SelectNewTagsCommand", typeof( ItemsEditingDialogContentProvider ) );

		public static readonly RoutedCommand HtmlEditorCommand = new RoutedCommand( "HtmlEditorCommand", typeof( ItemsEditingDialogContentProvider ) );

		private Task task;

		private int parentFormIsn;

		private FormData parentForm;

		private BrowserFormMultipleElementManager browserFormManager;

		private DataElement.MultipleElementManagerViewModel browserFormViewModel;

		public BrowserFormPresenter( Task task, FormData parentForm )
		{
			this.task = task;
			this.parentFormIsn = parentForm.Isn;
			this.parentForm = parentForm;
			ColumnBuilder = new BrowserFormColumnBuilder();
			// The save is made before the manager opens its rows, so the snapshot holds the task
			// as it was before this dialog's edits.
			StudioDllWrapper.Instance.StateSave( this.task.Handle, false );
			browserFormManager = new BrowserFormMultipleElementManager( this.task, parentForm );
			browserFormViewModel = new DataElement.MultipleElementManagerViewModel( browserFormManager );
			this.DataContext = browserFormViewModel;
			Title = Studio.Properties.Resources.HtmlControl_s;
		}

		public override void AddButtons()
		{
			base.AddButtons();
			// IsCommandBound is set on all three buttons; the two commands declared in this class
			// are handled by the bindings that AddCommandBindings adds.
			ButtonsData.Add( new DialogButtonData( 1, DockSide.Left, Studio.Properties.Resources.HtmlEditor_s, HtmlEditorCommand ) { IsCommandBound = true } );
			ButtonsData.Add( new DialogButtonData( 2, DockSide.Left, Studio.Properties.Resources.NewHTMLTags_s, SelectNewTagsCommand ) { IsCommandBound = true } );
			ButtonsData.Add( new DialogButtonData( 3, DockSide.Left, Studio.Properties.Resources.Exit_s, CommonCommands.CloseCommand ) { IsCommandBound = true } );
		}

		public override void AddCommandBindings()
		{
			base.AddCommandBindings();
			CommandBindings.Add( new CommandBinding( SelectNewTagsCommand, SelectNewTags_Executed, SelectNewTags_CanExecute ) );
			CommandBindings.Add( new CommandBinding( HtmlEditorCommand, this.HtmlEditor_Executed, this.HtmlEditor_CanExecute ) );
		}

		protected override object GetZoomExtraData( ZoomType zoomType )
		{
			// Every zoom type gets the task as extra data; for example, SelectDisplayFormDialog
			// casts its extraData argument straight to Task.
			return task;
		}

		public override CommandResult ExecuteCommand( DialogWindow d, ICommand cmd )
		{
			CommandResult commandResult = base.ExecuteCommand( d, cmd );
			// Continue means the dialog stays open. Any other result ends the session, and the
			// manager is told only when it holds changes, with true meaning the result was Done.
			if( commandResult != CommandResult.Continue )
			{
				if (browserFormManager.IsDirty)
				browserFormManager.UpdateCollection( commandResult == CommandResult.Done );
			}
			return commandResult;
		}

		private void SelectNewTags_CanExecute( object sender, CanExecuteRoutedEventArgs args )
		{
			// This command can always run, and marking the event handled stops the query from
			// routing further.
			args.CanExecute = true;
			args.Handled = true;
		}

		private void SelectNewTags_Executed( object sender, ExecutedRoutedEventArgs args )
		{
			SelectNewHtmlTagsDialog selectNewHtmlTagsDialog = new SelectNewHtmlTagsDialog( task, parentFormIsn );
			// Rows are added only when the dialog returns true and a non-null HtmlRetrieve item
			// was selected; otherwise the grid is left unchanged.
			if( selectNewHtmlTagsDialog.ShowDialog() == true )
			{
				HtmlRetrieve htmlRetriveItem = (HtmlRetrieve) (selectNewHtmlTagsDialog.SelectedItem);
				if (htmlRetriveItem != null )
				{
					// The new row goes after the current row, and the chosen tag gives it only its
					// Name. Refresh is needed so the grid shows the row just created.
					BrowserFormData formDataItem = ( BrowserFormData ) browserFormManager.CreateLine( DataElement.InsertLocation.AfterCurrentItem, browserFormViewModel.CurrentTableElement );
					formDataItem.Name = htmlRetriveItem.Name;
					browserFormViewModel.Refresh();
				}
			}
			args.Handled = true;
		}

		private void HtmlEditor_CanExecute( object sender, CanExecuteRoutedEventArgs args )
		{
			args.CanExecute = true;
			args.Handled = true;
		}

		private void HtmlEditor_Executed( object sender, ExecutedRoutedEventArgs args )
		{
			// Opens the template file named in the parent form's property list, not a file tied to
			// the selected row.
			FormDesignerUtils.OpenHtmlEditor( parentForm.PropList.TemplateFile );
			args.Handled = true;
		}

		/// <summary>
		/// Builds on the attribute-driven columns. The Variable column binds IsReadOnly to the
		/// row's Data.IsVariableReadOnly and the VariableExpression column to
		/// Data.IsExpressionReadOnly. Every other column keeps the settings from the base builder.
		/// </summary>
		private class BrowserFormColumnBuilder : AttributeAwareColumnBuilder
		{
			protected override void CustomizeColumn( DataGridColumn column, ColumnInfo columnInfo )
			{
				base.CustomizeColumn( column, columnInfo );

				Binding isReadOnlyBinding = null;
				switch( columnInfo.RelatedPropertyInfo.Name )
				{
					case "Variable":
						isReadOnlyBinding = new Binding( "Data.IsVariableReadOnly" );
						break;

					case "VariableExpression":
						isReadOnlyBinding = new Binding( "Data.IsExpressionReadOnly" );
						break;
				}
				if( isReadOnlyBinding != null )
				{
					BindingOperations.SetBinding( column, DataGridColumn.IsReadOnlyProperty, isReadOnlyBinding );
				}
			}
		}
	}
}
