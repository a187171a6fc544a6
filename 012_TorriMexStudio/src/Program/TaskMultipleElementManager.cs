/*
 * Base manager for element lists owned by one task. Its dirty flag lives on the task's program, so
 * every manager of that program shares it, and writes are ignored while the task is initializing.
 * The line-operation checks allow only appending regular lines, up to a fixed cap, and accept
 * every field value. Checker runs add the subclass's navigation hint before the base check.
 * Display indices are resolved by searching up the task's logical parents for the collection that
 * holds an item.
 */
using System;
using System.Collections.Generic;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Navigation;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation.CheckerResults;

namespace TorriMex.Studio.Program
{
	public abstract class TaskMultipleElementManager : MultipleElementManager
	{
		/// <summary>
		/// CanCreateLine allows a new line only while the collection holds fewer than this many
		/// items.
		/// </summary>
		private const int maxEntriesCount = 9999;

		public Task Task { get; private set; }

		public TaskMultipleElementManager(Task task, DllObjectType objectType)
			: base(objectType)
		{
			Task = task;
		}

		public override bool IsDirty
		{
			get { return Task.Program.IsDirty; }
			set
			{
				// Writes made while the task is initializing are dropped, so they never reach the
				// program's dirty flag.
				if (!Task.IsInitializing)
				{
					Task.Program.IsDirty = value;
				}
			}
		}

		#region methods to check if line operations

		internal override bool CanCreateHeaderLine(ITableElement CurrentItem)
		{
			return false;
		}

		internal override bool ValidateFieldData(ITableElement item, string fieldIndex, object newValue, out string errorMessage)
		{
			errorMessage = null;
			return true;
		}

		internal override bool CanCreateLine(ITableElement CurrentItem)
		{
			return dataElementCollection.Items.Count < maxEntriesCount;
		}

		internal override bool CanCreateHeaderLineBefore(ITableElement CurrentItem)
		{
			return false;
		}

		internal override bool CanCreateLineBefore(ITableElement CurrentItem)
		{
			return false;
		}

		internal override bool CanEditItem(ITableElement CurrentItem)
		{
			return true;
		}

		internal override bool CanExecuteChecker(ITableElement CurrentItem)
		{
			return true;
		}
		#endregion

		abstract protected NavigationHintBase NavigationHint { get; }

		public override DataChangeEventArgs GetDataChangeEventArgs()
		{
			return new CollectionDataChangeEventArgs(DllObjectType, Task);
		}

		public override void ExecuteChecker(ICheckerResultNode currentResultsNode, List<NavigationHintBase> navigationHints)
		{
			navigationHints.Add(NavigationHint);
			base.ExecuteChecker(currentResultsNode, navigationHints);
		}

		public override ElementReferenceBase GetElementReference(ITableElement item)
		{
			return base.GetElementReference(item);
		}

		/// <summary>
		/// Checks the current task's collection, then each logical parent in turn. currentTask is
		/// updated by ref to the task whose collection holds the item, or to the topmost ancestor
		/// when none does, in which case this manager's own collection is returned.
		/// </summary>
		private DataElementCollection GetCollectionOfItem(ref Task currentTask, ITableElement item, CollectionDelegate collectionDelegate)
		{
			var collection = collectionDelegate(currentTask);
			if (collection.Items.Contains(item))
			{
				return collection; //item is in the current's task collection
			}

			if (currentTask.LogicalParent != null)
			{
				currentTask = currentTask.LogicalParent;
				return GetCollectionOfItem(ref currentTask, item, collectionDelegate);
			}

			return dataElementCollection;   // Collection was not found
		}

		public int GetDisplayIndexOfItem(ITableElement item, CollectionDelegate collectionDelegate)
		{
			var displayIndex = 0;

			if (item != null)
			{
				//get the task which owns the collection of the last selected item
				var task = Task;
				var currentCollection = GetCollectionOfItem(ref task, item, collectionDelegate);

				// The display index is the item's position in its owning collection plus that
				// task's offset, so position 2 with offset 5 gives 7.
				displayIndex = currentCollection.Isn2DisplayIdx(item.Isn) + task.GetIndexOffset(collectionDelegate);
			}
			return displayIndex;
		}

		internal override ITableElement GetItemToBeParkAfterLineManipulation(ITableElement prevParkableItem, int newParkableIsn)
		{
			var taskHeader = prevParkableItem as TaskHeader;

			if (taskHeader != null)
			{
				// When the previously parked row was a task header, parking goes to the first
				// element and newParkableIsn is ignored.
				return DataElementCollection[0];
			}
			else
			{
				return base.GetItemToBeParkAfterLineManipulation(prevParkableItem, newParkableIsn);
			}
		}
	}
}
