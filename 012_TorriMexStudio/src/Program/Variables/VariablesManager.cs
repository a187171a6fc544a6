/*
 * Lists, read-only, the variables a task can see, with one container per task in its
 * logical-parent chain that passes the filter. The constructor fills two collections in a fixed
 * order: data view variables of the task and all its logical ancestors, then logic variables of
 * the task alone, then the containers. Each candidate passes through the filter predicate, which
 * therefore receives both DisplayedVariableItem and VariableItemsContainer objects. Traversal and
 * enumeration go through VariablesHierarchyEnumerator, and the line operations refuse creation,
 * deletion and editing.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

using TorriMex.Studio.DataElement;
using log4net;
using System.Reflection;
using TorriMex.Studio.Project;
using TorriMex.Studio.Navigation;
using System.Collections.Generic;
using TorriMex.Studio.Program.Expressions;
using System.Collections;
using System.Data;
using TorriMex.Studio.Program.DataView.Operation;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Program.UserEvents;
using System.Windows;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Utils.ColumnFactories;
using TorriMex.Common.Forms;
using TorriMex.Studio.Utils.Converters;
using TorriMex.Studio.Program.Forms;
using System.Threading.Tasks;

namespace TorriMex.Studio.Program.Variables
{
	public class VariablesManager : TaskLineMultipleElementManager
	{
		private Predicate<object> filter;
		private DataElementCollection containersCollection;

		public DataElementCollection ContainersCollection { get { return containersCollection; } }

		protected override Studio.Navigation.NavigationHintBase NavigationHint
		{
			get { throw new NotImplementedException(); }
		}
		/// <summary>
		/// Both collections must exist before the fill methods run, since those methods add to them
		/// directly.
		/// </summary>
		public VariablesManager( Task task, Predicate<object> filter ) : base(task, DllObjectType.None)
		{
			this.filter = filter;

			dataElementCollection = new DataElementCollection(null, Log, null);
			containersCollection = new DataElementCollection(null, Log, null);

			FillDataViewVariablesCollection(Task);
			FillLogicVariablesCollection(Task);
			FillContainersCollection(Task);
		}

		/// <summary>
		/// Accepts every variable and container.
		/// </summary>
		public VariablesManager( Task task ) : this(task, item => true)
		{
		}

		public override bool SupportJumpToRow()
		{
			return false;
		}

		protected virtual void FillDataViewVariablesCollection( Task curTask )
		{
			// Recursing first places ancestors' variables ahead of the task's own: for a chain of
			// grandparent, parent and task, the data view items appear in that order.
			if (curTask.LogicalParent != null)
			{
				FillDataViewVariablesCollection(curTask.LogicalParent);
			}

			var dataViewVariableOperations = curTask.DataView.Items.OfType<DataViewVariableOperation>();

			foreach (var dataViewVarOp in dataViewVariableOperations)
			{
				DataViewVariableOperation dataViewVariableOperation = dataViewVarOp;
				var displayedVariableItem = CreateDisplayedVariableItem(dataViewVariableOperation);

				// A null filter lets every item in.
				if (filter == null || filter(displayedVariableItem))
				{
					dataElementCollection.Items.Add(displayedVariableItem);
					log.InfoFormat("DisplayedVariableItem with Isn={0} and Literal={1} was filtered INTO the collection.", displayedVariableItem.Isn, displayedVariableItem.Literal);
				}
				else
				{
					log.InfoFormat("DisplayedVariableItem with Isn={0} and Literal={1} was filtered OUT OF of the collection.", displayedVariableItem.Isn, displayedVariableItem.Literal);
				}
			}
		}

		/// <summary>
		/// Hook for subclasses to wrap data view variables differently; logic variables are wrapped
		/// directly and do not go through it.
		/// </summary>
		protected virtual DisplayedVariableItem CreateDisplayedVariableItem( DataViewVariableOperation dataViewVarOp )
		{
			return new DisplayedVariableItem(dataViewVarOp.Variable);
		}

		protected virtual void FillLogicVariablesCollection( Task task )
		{
			// Only the given task's logic is read; parent tasks are not visited here.
			var logicVariableOperations = task.Logic.Items.OfType<LogicVariableOperation>();

			foreach (var lgVarOp in logicVariableOperations)
			{
				LogicVariableOperation logicVariableOperation = lgVarOp;
				var displayedVariableItem = new DisplayedVariableItem(logicVariableOperation.Variable);

				if (filter == null || filter(displayedVariableItem))
				{
					dataElementCollection.Items.Add(displayedVariableItem);
					log.InfoFormat("DisplayedVariableItem with Isn={0} and Literal={1} was filtered INTO the collection.", logicVariableOperation.Isn, logicVariableOperation.Variable.VariableLiteral);
				}
				else
				{
					log.InfoFormat("DisplayedVariableItem with Isn={0} and Literal={1} was filtered OUT OF of the collection.", logicVariableOperation.Isn, logicVariableOperation.Variable.VariableLiteral);
				}
			}
		}

		private void FillContainersCollection( Task curTask )
		{
			// The recursion ends past the root of the logical-parent chain, so containers are
			// added root first.
			if (curTask == null)
			{
				return;
			}

			FillContainersCollection(curTask.LogicalParent);

			if (filter == null || filter(new VariableItemsContainer(curTask)))
			{
				containersCollection.Items.Add(new VariableItemsContainer(curTask));
			}
		}

		/// <summary>
		/// Returns a one-based position, with 0 meaning not found or no collection. The loop does
		/// not stop at a match, so the last match wins: with the literal at indices 1 and 4 the
		/// result is 5.
		/// </summary>
		internal int GetSelectedVariableIndex( string literal )
		{
			int counter = 0;
			if (dataElementCollection != null && dataElementCollection.Items != null)
			{
				for (int i = 0; i < dataElementCollection.Items.Count; i++)
				{
					if (((DisplayedVariableItem) dataElementCollection[i]).Literal == literal)
					{
						counter = i + 1;
						log.InfoFormat("Found DisplayedVariableItem object with ISN={0} by Literal={1} in the collection. Its zero-based index={2}.", ((DisplayedVariableItem) dataElementCollection[i]).Isn, 
							((DisplayedVariableItem) dataElementCollection[i]).Literal, i);
					}
				}
			}
			return counter;
		}

		/// <summary>
		/// One logger shared by all instances, named after the declaring type found by reflection.
		/// </summary>
		static log4net.ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		internal override Studio.DataElement.ITableElement CreateLine( InsertLocation insertLocation, Studio.DataElement.ITableElement o )
		{
			throw new NotImplementedException();
		}

		internal override bool CanCreateLine( Studio.DataElement.ITableElement CurrentItem )
		{
			return false;
		}

		internal override bool CanDeleteLine( Studio.DataElement.ITableElement CurrentItem )
		{
			return false;
		}

		internal override bool CanEditItem( Studio.DataElement.ITableElement CurrentItem )
		{
			return false;
		}

		/// <summary>
		/// Always reports valid input, since CanEditItem already refuses edits.
		/// </summary>
		internal override bool ValidateFieldData( ITableElement item, string fieldIndex, object newValue, out string errorMessage )
		{
			errorMessage = "";
			return true;
		}

		protected override void CreateHierarchyTraversingEnumerator()
		{
			hierarchyTraversingEnumerator = new VariablesHierarchyEnumerator(this);
		}

		/// <summary>
		/// Each call starts a new hierarchy enumerator rather than reusing the one created for
		/// traversal.
		/// </summary>
		public override IEnumerator GetEnumerator()
		{
			return new VariablesHierarchyEnumerator(this);
		}

		internal override Type ElementType
		{
			get { return typeof(DisplayedVariableItem); }
		}

		public override int Handle => dataElementCollection.Handle;

		public override void CommitChanges(object currentEdit)
		{
		}
	}
}
