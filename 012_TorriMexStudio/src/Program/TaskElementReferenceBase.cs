#region Imports

using System;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using System.Windows;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Project;
using log4net;
using TorriMex.Studio.Utils;

#endregion

namespace TorriMex.Studio.Program
{
	/// <summary>
	/// Implementation of ElementReferenceBase, which correct the functionality of the comparison between TaskElementReference objects, and some logical changes.
	/// </summary>
    [Serializable]
    public abstract class TaskElementReferenceBase : ElementReferenceBase<ReferencedKey>, IConvertible<StudioDllWrapper.TASK_ELEMENT_ID>
	{

		#region Member Variables
		/// <summary> Indicates the Task ID of the Task this reference is belonged</summary>
		public readonly TaskId TaskId;
		/// <summary> Indicates the method provides the correct collection</summary>
		public readonly CollectionDelegate GetCollectionDelegate;
		/// <summary> The referenced tasks's collection </summary>
		private DataElementCollection owningCollection;
        #endregion

		#region Constructor
		/// <summary>
		/// The task elements reference ctor
		/// </summary>
		/// <param name="collectionDelegate"></param>
		/// <param name="task"></param>
		public TaskElementReferenceBase(CollectionDelegate collectionDelegate, Task task)
		{
			// With a null task, TaskId, the delegate and the key are all left unset.
			if (task != null)
			{
				TaskId = task.TaskId;
				GetCollectionDelegate = collectionDelegate;
				// Starts with an empty key (all zeros) until a reference is chosen.
				Initialize(new ReferencedKey());
				InvalidateOwningCollection();
			}

		}
		#endregion

		#region Properties
		/// <summary> Identifies the Task of this reference </summary>
		public Task Task
		{
			get { return ProjectManager.Instance.GetTaskIfExists(TaskId); }
		}

		/// <summary> The element that this reference holds. use the ReferencedElementKey isn in order to search it</summary>
		public override object ReferencedElement
		{
			get { return GetReferencedElement(ReferencedElementKey.Isn); }
		}

		/// <summary>
		///  The Key that holds the reference - ReferencedIsn>
		/// </summary>
		public override bool IsKeyEmpty
		{
			// A key counts as empty when only Isn is 0, whatever Parent or component hold.
			get { return ReferencedElementKey.Isn == 0; }
		}

		/// <summary>
		/// True, if and only if the HasReference is not Null
		/// </summary>
		public override bool HasReferencedElement
		{
			get { return ReferencedElement != null; }
		}
        #endregion

		#region ElementReferenceBase overriding

		protected override void OnValueChanged(object oldValue, object newValue)
		{
			// A new value may point into a different task or component, so the cached collection
			// is dropped and recalculated on next access.
			InvalidateOwningCollection();
			base.OnValueChanged(oldValue, newValue);
		}

		protected void InvalidateOwningCollection()
		{
			// Listeners are only removed when a collection was cached.
			if (owningCollection != null)
			{
				UnregisterCollectionEvents();
			}

			owningCollection = null;
		}

		/// <summary> Provides the actual collection, in which the element exist </summary>
		protected override DataElementCollection OwningCollection
		{
			get
			{
				if (owningCollection == null)
				{
					CalculateOwningCollection();
				}
				return owningCollection;
			}
		}

		#endregion

		/// <summary>
		/// Register to the changed of the element 
		/// </summary>
		private void RegisterCollectionEvents()
		{
			CollectionChangedEventManager.AddListener(OwningCollection, this);
		}

		private void UnregisterCollectionEvents()
		{
			// Reads OwningCollection, which recalculates and registers again when the cache is
			// null.
			CollectionChangedEventManager.RemoveListener(OwningCollection, this);
		}

		/// <summary> Provides the actual collection, in which the element exist, withou caching.
		///           Needed in case we change the reference of the referenced element </summary>

		protected void CalculateOwningCollection()
		{
            DataElementCollection collectionToSet = null;
			// In first time, ReferencedElement is null, because we still haven't select a Arg
			// therefore we will take the declaration list.

            // Condition Task.getComponentIsn() can't help, because if one is "This Task", we need to take the main component.
			if (ReferencedElementKey.ComponentGlobalIsn > 0)
			{
				Component referenecedVarComponent =
					(Component) ProjectManager.Instance.GetComponent(ReferencedElementKey.ComponentGlobalIsn);
				collectionToSet = referenecedVarComponent.MainProgram.RootTask.GetAncestorCollection(0, GetCollectionDelegate);
			}
			else
			{
                // Otherwise Parent selects which ancestor of this task owns the collection.
                collectionToSet = Task.GetAncestorCollection(ReferencedElementKey.Parent, GetCollectionDelegate);
			}

			//register to get collection chagned event in order to update the ordinal
			if (collectionToSet != owningCollection)
			{
				owningCollection = collectionToSet;
				RegisterCollectionEvents();
			}
		}

		/// <summary> Convert from DLL element </summary>
		/// <param name="dllData"> Dll element </param>
		public virtual void ConvertFromDllElement(StudioDllWrapper.TASK_ELEMENT_ID dllData)
		{
			ReferencedElementKey.ConvertFromDllElement(dllData);
			// Loading a new key may change the owning task, so the cached collection is
			// invalidated.
			InvalidateOwningCollection();
		}

		/// <summary> Convert to DLL</summary>
		/// <param name="dllData"> Dll element </param>
		public virtual void ConvertToDllElement(ref StudioDllWrapper.TASK_ELEMENT_ID dllData)
		{
			ReferencedElementKey.ConvertToDllElement(ref dllData);
		}

		/// <summary> Method provides a hash code for this instance. </summary>      
		/// <returns> A hash code for this object</returns>
		public override int GetHashCode()
		{
		    return ReferencedElementKey.GetHashCode();
		}

		/// <summary> Checks if that Obj is ExpressionReference and if it is equal to this object</summary>
		/// <param name="obj"> Obj to check </param>
		/// <returns> True if obj is ExprReference and is equal to this object otherwise returns false </returns>
		public override bool Equals(System.Object obj)
		{
			if (obj == null || !(obj is TaskElementReferenceBase))
			{
				return false;
			}
			else
			{
				////////////
				// In expressions, we may deal with reference ot Vars or Prgs in different tasks
				// therefor we need to compare the owning collection of the reference.
				////////////

				if (OwningCollection != ((TaskElementReferenceBase)obj).OwningCollection)
				{
					return false;
				}

				return ReferencedElementKey.Equals(((TaskElementReferenceBase)obj).ReferencedElementKey);
			}
		}

		protected virtual void owningCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// An empty property name signals that all properties changed, so the displayed ordinal
			// is refreshed.
			OnPropertyChanged("");
		}

		///<summary> Return a pointer to TASK_ELEMENT_ID </summary>
		public override IntPtr MarshalKey()
		{
			var referencedElementNativeKey = (ReferencedKey) GetReferencedElementKey();
			var taskElementId = new StudioDllWrapper.TASK_ELEMENT_ID();
			referencedElementNativeKey.ConvertToDllElement(ref taskElementId);
			// The caller receives unmanaged memory from AllocCoTaskMem and owns it; it must be
			// released with Marshal.FreeCoTaskMem.
			var ptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(taskElementId));
			Marshal.StructureToPtr( taskElementId,ptr, true);
			return ptr;
		}

		public override bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
		{
			// Collection changes arrive through the weak event manager so this reference does not
			// keep the collection's listener alive.
			if (managerType == typeof(CollectionChangedEventManager))
			{
				owningCollection_CollectionChanged(sender, (NotifyCollectionChangedEventArgs)e);
				return true;
			}

			return base.ReceiveWeakEvent(managerType, sender, e);
		}
	}
}
