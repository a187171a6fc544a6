/*
 * Supplies a two-level tree over one task's element manager. The null root has the task's header
 * as its only child, and that header has every item of the manager as its children. All other
 * items are leaves, and the enumeration members are inert placeholders that never advance.
 */
using System.Collections;
using System.Collections.Generic;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.Repositories.Programs;

namespace TorriMex.Studio.Program 
{
	/// <summary>
	///  Class which allows to build the collection HierarchyViews tree according to hierarchical levels 
	/// </summary>
	class TaskItemHierarchyEnumerator : IHierarchyTraversingEnumerator
	{
	    private TaskMultipleElementManager collection;
		public TaskItemHierarchyEnumerator(TaskMultipleElementManager collection)
		{
            this.collection = collection;
		}

		public object RootItem
		{
			get { return null; }
		}

        private List<object> GetRootElements() {
            List<object> rootItem = new List<object>();
            rootItem.Add(collection.Task.TaskHeader);
            return rootItem;
        }

		public IEnumerable GetChildItems(object item)
		{
            if (item == null) {
                return GetRootElements();
            }
            if (item is TaskHeader)  {
                return collection;
            }

			// Returning null marks any non-header item as a leaf.
			return null;
		}


		public object GetParent(object item)
		{
			return null;
		}

		public object Current
		{
			get { return null; }
		}

		public bool MoveNext()
		{
			return true;
		}

		public void Reset()
		{
			
		}
	}
}
