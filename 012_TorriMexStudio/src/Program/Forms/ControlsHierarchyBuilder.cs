/*
 * Builds a read-only tree of form controls for a selection view. Build creates an unlabelled root.
 * If the task element is a DisplayForm, only that form is added; otherwise every filtered form of
 * the task and its logical ancestors is added. Each form node gets its named, filtered controls in
 * sorted order, numbered by one running display index. Insert, remove and batch operations throw,
 * so the tree cannot be edited through this builder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using TorriMex.Common.Utils;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Program.DisplayForms;
using TorriMex.Studio.Property;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation;
using log4net;
using log4net.Core;

namespace TorriMex.Studio.Program.Forms
{
	internal class ControlsHierarchyBuilder : IItemHierarchyBuilder
	{
		private static ILog log = LogManager.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );

		private ITaskElement taskElement;

		/// <summary>
		/// Counts controls across all forms in one Build call. For example, form A with controls
		/// "b" and "a" followed by form B with "c" gives a=1, b=2, c=3.
		/// </summary>
		private int displayIndex;

		private ValidatableItemView formControls;
		private readonly Predicate<object> filter;

		private Task task;

		public ControlsHierarchyBuilder( ITaskElement taskElement, Predicate<object> filter )
		{
			this.taskElement = taskElement;
			this.filter = filter;
			// This constructor also sets taskElement; the Task-only constructor leaves it null, so
			// Build then always takes the all-forms path.
			task = taskElement.Task;
		}

		public ControlsHierarchyBuilder( Task task, Predicate<object> filter )
		{
			this.task = task;
			this.filter = filter;
		}


		public HierarchyItemView Build( HierarchyView owner )
		{
			// The root holds no data and accepts only FormDataView children. It is created only
			// here, so AddFormAndChildren and BuildFormsHierarchy need Build to have run first.
			formControls = new ValidatableItemView( null, x => x is FormDataView );
			displayIndex = 1;

			if( taskElement is DisplayForm )
			{
				AddFormAndChildren( ( DisplayForm ) taskElement );
			}
			else
			{
				BuildFormsHierarchy();
			}
			return formControls;
		}

		public void BuildFormsHierarchy()
		{
			List<Task> taskHierarchy = new List<Task>();
			// Walks up LogicalParent and inserts each task at index 0, so the list runs from the
			// outermost ancestor down to this task, and ancestor forms come first in the tree.
			for( Task currentTask = task; currentTask != null; currentTask = currentTask.LogicalParent )
			{
				taskHierarchy.Insert( 0, currentTask );

			}

			foreach( var taskElement in taskHierarchy )
				foreach( DisplayForm item in taskElement.DisplayForms.Items )
				{
					if( filter( item ) )
					{
						log.LogMessage( Level.Finer, "DisplayForm {0} was added to the collection.", item.Name );
						AddFormAndChildren( item );
					}
				}
		}

		public void AddFormAndChildren( DisplayForm form )
		{
			// Forms of any other interface type are skipped together with all their controls.
			if( form.InterfaceType != ModelType.FormGui0 && form.InterfaceType != ModelType.FormRichClient && form.InterfaceType != ModelType.FormWebClient &&
				form.InterfaceType != ModelType.FormGui0Frameset && form.InterfaceType != ModelType.FormRcFrameset )
			{
				return;
			}

			ValidatableItemView item = new ValidatableItemView( new FormDataView( form ), x => true );
			// Forms that belong to an ancestor task start collapsed, and forms of the current task
			// keep the default expansion.
			if( form.Task != task )
			{
				item.IsExpanded = false;
			}
			formControls.Children.Add( item );

			AddChildren( form.ControlsDataMEM.Items, item );
		}

		private void AddChildren( ObservableCollection<ITableElement> controls, HierarchyItemView formControl )
		{
			// The non-generic SortedList orders controls by name. Controls with a null or empty
			// name are dropped, and when names repeat only the first control with that name is
			// kept.
			var sortedList = new SortedList();
			foreach( ControlData control in controls )
			{
				if( filter( control ) && !string.IsNullOrEmpty( control.Name ) && !sortedList.Contains( control.Name ) )
				{
					log.LogMessage( Level.Finer, "Control {0} within current DisplayForm was added to the collection.", control.Name );
					sortedList.Add( control.Name, control );
				}
			}
			// A form with no qualifying controls still appears in the tree, as a node with no
			// children.
			if( sortedList.Count > 0 )
			{
				AddtoHierarchyView( sortedList, formControl );
			}
		}

		private void AddtoHierarchyView( SortedList sortedList, HierarchyItemView formControls )
		{
			foreach( ControlData control in sortedList.Values )
			{
				ValidatableItemView item = new ValidatableItemView( control, x => x is FormDataView );
				item.DisplayIndex = displayIndex++;
				formControls.Children.Add( item );
			}
		}

		public HierarchyItemView InsertItem( object newItem, HierarchyItemView parentHierarchyItem, int indexInParent )
		{
			// All three mutating members throw NotSupportedException, so callers must treat the
			// hierarchy as fixed once it is built.
			throw new NotSupportedException();
		}

		public void RemoveItem( HierarchyItemView itemToRemove, bool includeChildren )
		{
			throw new NotSupportedException();
		}

		public IDisposable BatchOperation()
		{
			throw new NotSupportedException();
		}
	}
}
