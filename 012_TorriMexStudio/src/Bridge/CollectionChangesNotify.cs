/*
 * Registers managed callbacks with the native studio DLL so that the DLL can report changes inside
 * a task's child collections. The constructor turns four delegates into an unmanaged array of
 * function pointers and passes it to RegisterCallbacks under DataElementChanged. Each callback
 * finds the task from its program, task and component ISNs through ProjectManager, and maps the
 * sub-collection type to the matching collection on that task. It then invalidates the item,
 * queues it for insertion, or queues it for deletion. Callbacks for tasks that are not found are
 * ignored.
 */
using System;
using System.Collections.Generic;
using TorriMex.Studio.Project;
using log4net;
using System.Runtime.InteropServices;
using com.torrimex.util;

namespace TorriMex.Studio.Bridge {
	public class CollectionChangesNotify {
		/// <summary>
		/// Keeps the registered delegates reachable. A function pointer from
		/// GetFunctionPointerForDelegate does not keep its delegate alive, so without this
		/// reference the garbage collector could reclaim the delegates while native code still
		/// holds their pointers.
		/// </summary>
		private Delegate[] delegateArray_PreventGarbageCollation;

		private delegate DataElement.DataElementCollection GetCollectionDelegate(Program.Task task);

		/// <summary>
		/// Only these seven types are mapped. Any other subCollectionType makes the dictionary
		/// indexer throw KeyNotFoundException inside the callback.
		/// </summary>
		private Dictionary<DataElement.DllObjectType, GetCollectionDelegate> CollectionByDllObjectTypeDictionary = new Dictionary<DataElement.DllObjectType, GetCollectionDelegate>() {
			{ DataElement.DllObjectType.IOForm, t => t.IOForms.DataElementCollection },
			{ DataElement.DllObjectType.DisplayForm, t => t.DisplayForms.DataElementCollection },
			{ DataElement.DllObjectType.DataView, t => t.DataView.DataElementCollection },
			{ DataElement.DllObjectType.VEE, t => t.veeCollection },
			{ DataElement.DllObjectType.DBTAB, t => t.dbtabCollection },
			{ DataElement.DllObjectType.BRK, t => t.brkCollection },
			{ DataElement.DllObjectType.Logic, t => t.Logic.DataElementCollection } };

		public CollectionChangesNotify() {
			RegisterCollectionChangesCallbacks();
		}

		/// <summary>
		/// Allocates delegateCnt pointer-sized slots in unmanaged memory and writes each delegate's
		/// function pointer in array order. With 4 delegates in a 64-bit process this is 32 bytes.
		/// The caller owns the block and must free it with FreeHGlobal, and delegateCnt must not
		/// exceed the array length.
		/// </summary>
		public IntPtr DelegatesToIntPtr(int delegateCnt, params Delegate[] delegateArray) {
			IntPtr pDelegatesArray = default(IntPtr);
			pDelegatesArray = System.Runtime.InteropServices.Marshal.AllocHGlobal(delegateCnt * System.Runtime.InteropServices.Marshal.SizeOf(typeof(IntPtr)));
			IntPtr pTmp = pDelegatesArray;
			for (int i = 0; i < delegateCnt; i++) {
				System.Runtime.InteropServices.Marshal.WriteIntPtr(pTmp, System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(delegateArray[i]));
				pTmp = pTmp + System.Runtime.InteropServices.Marshal.SizeOf(typeof(IntPtr));
			}
			return pDelegatesArray;
		}

		public void RegisterCollectionChangesCallbacks() {
			// The array order becomes the slot order in the pointer block passed to the DLL.
			Delegate[] delegateArray = {            new StudioDllWrapper.TaskEnsureDataIsValid(TaskEnsureDataIsValid),
                                                    new StudioDllWrapper.InvalidateTaskChildObject(InvalidateTaskChildObject),
                                                    new StudioDllWrapper.InsertTaskChildObject(InsertTaskChildObject),
                                                    new StudioDllWrapper.DeleteTaskChildObject(DeleteTaskChildObject)  };
			delegateArray_PreventGarbageCollation = delegateArray;
			IntPtr pDelegatesArray = DelegatesToIntPtr(delegateArray.Length, delegateArray);
			StudioDllWrapper.Instance.RegisterCallbacks(CallbackType.DataElementChanged, delegateArray.Length, pDelegatesArray);
			// Only the pointer block is freed here; the delegates it pointed to remain referenced
			// by the field.
			System.Runtime.InteropServices.Marshal.FreeHGlobal(pDelegatesArray);
		}

		public void UnRegisterCollectionChangesCallbacks() {
			StudioDllWrapper.Instance.UnRegisterCallbacks(CallbackType.DataElementChanged);
		}


		/// <summary>
		/// In this callback the task is requesting from the UI to ensure that all data is valid.
		/// </summary>
		/// <param name="prgIsn"></param>
		/// <param name="tskIsn"></param>
		private void TaskEnsureDataIsValid(Int32 prgIsn, Int32 tskIsn, Int32 componentGlobalIsn) {
			Program.Task task = GetTask(prgIsn, tskIsn, componentGlobalIsn);
			if (task != null)
				task.EnsureDataIsValidNow();
		}

		/// <summary>
		/// The int is cast to DllObjectType, so, for example, the value of VEE (10002) selects
		/// task.veeCollection. A null collection is skipped.
		/// </summary>
		private void InvalidateTaskChildObject(int subCollectionType, Int32 prgIsn, Int32 tskIsn, Int32 componentGlobalIsn, Int32 itemIsn) {
			Program.Task task = GetTask(prgIsn, tskIsn, componentGlobalIsn);
			if (task != null) {
				DataElement.DataElementCollection collection = CollectionByDllObjectTypeDictionary[(DataElement.DllObjectType)subCollectionType](task);
				if (collection != null)
					collection.InvalidateItem(itemIsn);
			}
		}

		/// <summary>
		/// afterItemIsn is passed through unchanged to AddItemToInsert together with the new item's
		/// ISN.
		/// </summary>
		private void InsertTaskChildObject(int subCollectionType, Int32 prgIsn, Int32 tskIsn, Int32 componentGlobalIsn, Int32 itemIsn, Int32 afterItemIsn) {
			Program.Task task = GetTask(prgIsn, tskIsn, componentGlobalIsn);
			if (task != null) {
				DataElement.DataElementCollection collection = CollectionByDllObjectTypeDictionary[(DataElement.DllObjectType)subCollectionType](task);
				if (collection != null)
					collection.AddItemToInsert(itemIsn, afterItemIsn);
			}
		}

		private void DeleteTaskChildObject(int subCollectionType, Int32 prgIsn, Int32 tskIsn, Int32 componentGlobalIsn, Int32 itemIsn) {
			Program.Task task = GetTask(prgIsn, tskIsn, componentGlobalIsn);
			if (task != null) {
				DataElement.DataElementCollection collection = CollectionByDllObjectTypeDictionary[(DataElement.DllObjectType)subCollectionType](task);
				if (collection != null)
					collection.AddItemToDelete(itemIsn);
			}
		}

		/// <summary>
		/// A null result makes every callback do nothing.
		/// </summary>
		private Program.Task GetTask(Int32 prgIsn, Int32 tskIsn, Int32 componentGlobalIsn) {
			return ProjectManager.Instance.GetTaskIfExists(new Program.TaskId(prgIsn, tskIsn, componentGlobalIsn));
		}
	}
}
