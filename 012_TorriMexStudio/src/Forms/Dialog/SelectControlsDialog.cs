/*
 * Lets the user pick one control of a task and returns its name. The constructor casts its
 * arguments to a control name and an ITaskElement. It builds a filtered control hierarchy and a
 * pick list that preselects the control with that name, then wraps them in a modal window.
 * SelectedItem turns the picked ControlData back into its name, so input and output use the same
 * form. FormsRowStyleSelector chooses row styles for such hierarchy rows.
 */
using System;
using TorriMex.Common.Forms;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Forms.Dialog.Filters;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Forms.Dialog.PickListWithDescription;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Properties;
using log4net;
using System.Reflection;
using WpfResources = TorriMex.Studio.Properties.Resources;
using TorriMex.Studio.Program;
using System.Windows;
using System.Windows.Controls;

namespace TorriMex.Studio.Forms.Dialog
{
	class SelectControlsDialog : ISelectionDialog
	{
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        DialogWindow SelectionWindow;
		SelectionDialogContentProvider contentProvider;

		public SelectControlsDialog(object selectedControl, object extraData, Predicate<object> filter, IFilterFactory filterFactory)
		{
			// selectedControl must be a string or null, and extraData must be an ITaskElement, or
			// the casts throw.
			InitDialogWindow((string)selectedControl, (ITaskElement)extraData, filter, filterFactory);
		}

		void InitDialogWindow(string selectedControl, ITaskElement taskElement, Predicate<object> filter, IFilterFactory filterFactory)
		{
			ControlsHierarchyBuilder hierarchyBuilder = new ControlsHierarchyBuilder(taskElement, filter);
            PickListWithDescription.PickListWithDescription picklist =
                PicklistPresenterFactory.CreateControlsPicklistPresenter(
                    taskElement.Task,
                    hierarchyBuilder,
                    GetMatchControlByNamePredicate(selectedControl),
                    filterFactory);
			contentProvider = new SelectionDialogContentProvider(picklist);
			contentProvider.Title = DialogTitle;
			SelectionWindow = new DialogWindow(contentProvider, ProjectManager.VsMainWindow, true, WindowStyle.None);
		}

		public bool? ShowDialog()
		{
			return SelectionWindow.ShowDialog();
		}

		public object SelectedItem
		{
			get
			{
				if (contentProvider.Data == null)
				{
					return null;
				}
				// Data must be a ControlData; the name returned here is the same form the
				// constructor takes as selectedControl.
				return ((ControlData)contentProvider.Data).Name;
			}
		}

		public string DialogTitle
		{
			get { return Resources.SelectControlsPickListTitle_s; }
		}

		/// <summary>
		/// A null or empty name gives a predicate that matches nothing, so no row is preselected.
		/// Otherwise every item must be a HierarchyItemView. Items whose Data is not ControlData
		/// never match, and names are compared with case-sensitive ordinal string equality.
		/// </summary>
		private Predicate<object> GetMatchControlByNamePredicate(string selectedControl)
		{
			if (string.IsNullOrEmpty(selectedControl))
			{
                log.Debug("No selected control");
				return x => false;
			}

			return (x =>
			{
                log.DebugFormat("Matching item {0} against {1}", x, selectedControl);
				ControlData controldata = ((HierarchyItemView)x).Data as ControlData;
				if (controldata == null)
				{
                    log.Debug("Item is not a ControlData.");
					return false;
				}
				bool match = controldata.Name.Equals(selectedControl);
				if (match)
				{
                    log.Debug("The control matches the name");
					return match;
				}
                log.Debug("The control does not match the name");
                return match;
            });
		}

		/// <summary>
		/// Rows holding a FormDataView get "ReadOnlyFolderStyle" and all other rows get
		/// "RowLineStyle", both looked up from the container's resources. The base selector is used
		/// when the lookup finds nothing. Items must be HierarchyItemView.
		/// </summary>
		internal class FormsRowStyleSelector : StyleSelector
		{
			public override Style SelectStyle(object item, DependencyObject container)
			{
				Style style = null;

				if (((HierarchyItemView)item).Data is FormDataView)
					style = (Style)((FrameworkElement)container).TryFindResource("ReadOnlyFolderStyle");
				else
					style = (Style)((FrameworkElement)container).TryFindResource("RowLineStyle");

				if (style != null)
					return style;

				return base.SelectStyle(item, container);
			}
		}
	}
}
