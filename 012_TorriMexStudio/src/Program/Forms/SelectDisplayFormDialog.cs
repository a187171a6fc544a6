using System;
using System.Reflection;
using System.Resources;
using System.Windows;
using log4net;
using TorriMex.Common.Forms;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Forms.Dialog.PickListWithDescription;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Program.Forms
{
	/// <summary>
	/// Represents a dialog for selecting a display form
	/// </summary>
	public class SelectDisplayFormDialog : ISelectionDialog
	{
		private static readonly ILog log = LogManager.GetLogger( MethodInfo.GetCurrentMethod().DeclaringType );

		private DialogWindow displayFormsSelectionWindow;
		private SelectionDialogContentProvider contentProvider;
		private Task task;

		/// <summary>
		/// Accepts everything; it is passed to the picklist along with the caller's filter.
		/// </summary>
		static bool DefaultFilter( Object obj ) { return true; }

		private Predicate<object> defaultFilter = new Predicate<Object>( DefaultFilter );

		/// <summary>
		/// Initializes a new instance of the SelectDisplayFormDialog class
		/// </summary>
		/// <param name="selectedItem">Currently selected item</param>
		/// <param name="extraData">Auxiliary data needed in initialization</param>
		public SelectDisplayFormDialog( object selectedItem, object extraData, Predicate<object> filter )
		{
			int selectedDisplayForm = 0;
			// A null selection becomes 0; any other value has to be a boxed int, or the cast
			// throws.
			if( selectedItem != null )
			{
				selectedDisplayForm = ( int ) selectedItem;
			}
			// extraData has to be the Task.
			task = ( Task ) extraData;
			InitDialogWindow( selectedDisplayForm, task, filter );
		}

		/// <summary>
		/// Creates and initializes the dialog
		/// </summary>
		/// <param name="selectedDisplayForm">DisplayForm currently selected</param>
		/// <param name="task">The task</param>
		private void InitDialogWindow( int selectedDisplayForm, Task task, Predicate<object> filter )
		{
			log.InfoFormat( "Displaying display forms selection dialog for task {0}", task );
			log.DebugFormat( "Current selection object is: {0}", selectedDisplayForm );

			PickListWithDescription picklistPresenter =
				PicklistPresenterFactory.CreateDisplayFormsPicklistPresenter( task, selectedDisplayForm, this.defaultFilter, filter );

			contentProvider = new SelectionDialogContentProvider( picklistPresenter );
			contentProvider.Title = Resources.SelectDisplayForm_s;

			// The window is only built here; ShowDialog shows it, with the Visual Studio main
			// window as owner.
			displayFormsSelectionWindow = new DialogWindow( contentProvider, ProjectManager.VsMainWindow, true, WindowStyle.None );
		}

		/// <summary>
		/// Displays the DisplayForms selection dialog
		/// </summary>
		public bool? ShowDialog()
		{
			return displayFormsSelectionWindow.ShowDialog();
		}

		#region ISelectionDialog Members

		/// <summary>
		/// Gets an object containing the selected element
		/// </summary>
		public object SelectedItem
		{
			get
			{
				// Null when no form was chosen.
				if( contentProvider.Data == null )
					return null;

				DisplayForms.DisplayForm dispForm = ( DisplayForms.DisplayForm ) contentProvider.Data;

				// Returns the form's display index in the task's collection, not its Isn.
				return task.DisplayForms.DataElementCollection.Isn2DisplayIdx( dispForm.Isn );
			}
		}

		#endregion
	}
}
