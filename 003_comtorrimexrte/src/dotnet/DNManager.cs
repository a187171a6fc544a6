using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using com.torrimex.unipaas;
using com.torrimex.unipaas.dotnet;
using com.torrimex.unipaas.util;

namespace com.torrimex.rte.dotnet
{
	/// <summary>
	/// Static bridge from the runtime to the shared DNManager singleton; every call goes through
	/// getInstance() and adds no state of its own.
	/// </summary>
	internal static class DNManager
	{

		/// <summary>
		/// Returns the new collection key; any failure is logged against the current context and
		/// rethrown, so callers never get a partial key.
		/// </summary>
		internal static int CreateDNObjectsCollectionEntry (int assemblyHashCode, string typeName, string currentTaskDNEventsNames)
		{
			int DNObjectsCollectionKey = 0;
			try
			{
                DNObjectsCollectionKey = global::com.torrimex.unipaas.dotnet.DNManager.getInstance().CreateDNObjectsCollectionEntry(assemblyHashCode, typeName, currentTaskDNEventsNames);

                Type assemblyType = global::com.torrimex.unipaas.dotnet.DNManager.getInstance().DNObjectsCollection.GetDNType(DNObjectsCollectionKey);

				// Only types that are neither classes nor abstract get a default instance here;
				// reference types are left holding null.
				if (assemblyType != null && !assemblyType.IsClass && !assemblyType.IsAbstract)
				{
					// if object is not of ref type (it is of value type) then create new object ,as its default value would be null .
					var objToSet = ReflectionServices.CreateInstance (assemblyType, (ConstructorInfo)null, (object[])null);
                    global::com.torrimex.unipaas.dotnet.DNManager.getInstance().DNObjectsCollection.Update(DNObjectsCollectionKey, objToSet);
				}
			}
			catch (Exception exc)
			{
				RTEmanager.CoreExecutor.WriteExceptionToLog (Manager.GetCurrentContextID(), exc.Message);
				throw;
			}
			return DNObjectsCollectionKey;
		}

		internal static void UpdateDNObject (int destDNObjectsCollectionKey, int srcKey, bool srcIsExp)
		{
            //while loading page , it is possible that customized code is hit which is then interpreted, 
            //and the object collection modified . the initialization of pending objects might then fail
            //to avert that , we store and restore the key of fieldprevValue entry in collection . we need not store 
            //and restore the fieldcurrentValues collection as when interpretor starts , it resets the currentValues to PrevFieldTab.
            //this is temporarly done , as a long term solution this method must not be called by customised code :issue 
            object destObj = global::com.torrimex.unipaas.dotnet.DNManager.getInstance().DNObjectsCollection.GetDNObj(destDNObjectsCollectionKey);
            // Saves the destination's current object under the previous-value key before
            // overwriting, so interpreted code run during page load cannot lose the value pending
            // initialization needs.
            int DNObjectsCollectionKey = ((RuntimeContext)Manager.GetCurrentRuntimeContext()).FieldPrevValueObjectsCollectionkey;
            global::com.torrimex.unipaas.dotnet.DNManager.getInstance().UpdateDNObject(DNObjectsCollectionKey, destObj);

			// An expression source is a member-info key, not an object-collection key, so it is
			// resolved through DNMemberInfoCollection instead.
			if (srcIsExp)
			{
				UpdateDNObjectFromDNMemberInfo (destDNObjectsCollectionKey, srcKey);
            }
			else
			{
				// as in this case the members are handled independently by storing the member info we copy the entire DNObj handle
                object srcObj = global::com.torrimex.unipaas.dotnet.DNManager.getInstance().DNObjectsCollection.GetDNObj(srcKey);
                global::com.torrimex.unipaas.dotnet.DNManager.getInstance().UpdateDNObject(destDNObjectsCollectionKey, srcObj);
			}
		}

		/// <summary>
		/// Value-type objects are kept, because a null would not be a valid value for them; a
		/// destination that is already null is left as is.
		/// </summary>
		internal static void SetDNObjectNull(int destDNObjectsCollectionKey)
		{
			// if the DN object is of value type then do not set it to null
            object destObj = global::com.torrimex.unipaas.dotnet.DNManager.getInstance().DNObjectsCollection.GetDNObj(destDNObjectsCollectionKey);
			if (destObj != null && !destObj.GetType().IsValueType)
			{
                global::com.torrimex.unipaas.dotnet.DNManager.getInstance().UpdateDNObject(destDNObjectsCollectionKey, null);
			}
		}

		private static void UpdateDNObjectFromDNMemberInfo (int destDNObjectsCollectionKey, int srcDNObjectsCollectionKey)
		{
			// Key 0 is never handed out by DNMemberInfoCollection, so it means no source and the
			// destination is left untouched.
			if (srcDNObjectsCollectionKey != 0)
			{
				DNMemberInfo dnMemberInfo = DNMemberInfoCollection.getInstance ().get(srcDNObjectsCollectionKey);
				// A key with no entry yields null, which is then written to the destination.
				object value = dnMemberInfo?.value;
                global::com.torrimex.unipaas.dotnet.DNManager.getInstance().UpdateDNObject(destDNObjectsCollectionKey, value);
            }
		}

		internal static void ClearDNObjectsCollectionEntries (int[] DNObjectsCollectionKeys)
		{
            global::com.torrimex.unipaas.dotnet.DNManager.getInstance().ClearDNObjectsCollectionEntries(DNObjectsCollectionKeys, false);
        }

		/// <param name="removeEvents">If true then for each key in DNObjectsCollectionKeys removes handlers </param>
		[SuppressMessage("Microsoft.Usage", "CC0022:DisposeObjectsBeforeLosingScope", Justification = "The disposing is not done in the functione because the object itself is leaving")]
		internal static void RemoveDNObjectsCollectionEntries (int[] DNObjectsCollectionKeys, bool[] removeEvents)
		{
            global::com.torrimex.unipaas.dotnet.DNManager.getInstance().RemoveDNObjectsCollectionEntries(DNObjectsCollectionKeys, removeEvents);
		}

		/// <summary>
		/// Each key is resolved from the object collection or the member-info collection according
		/// to its KeyType.
		/// </summary>
		internal static bool AreObjectsEqual(SharedTypes_Managed.ManagedDNCollectionKey objDNKey1, SharedTypes_Managed.ManagedDNCollectionKey objDNKey2)
		{
			object obj1 = null;
			object obj2 = null;
			bool equal = false;
			// A member-info key with no entry makes get() return null, so reading .value throws
			// here.
			obj1 = (objDNKey1.KeyType == SharedTypes_Managed.ManagedDNCollectionKey.DN_KEY_TYPE.DNOBJECT_KEY) ?
                global::com.torrimex.unipaas.dotnet.DNManager.getInstance().DNObjectsCollection.GetDNObj(objDNKey1.key) :
				DNMemberInfoCollection.getInstance().get(objDNKey1.key).value ;

			obj2 = (objDNKey2.KeyType == SharedTypes_Managed.ManagedDNCollectionKey.DN_KEY_TYPE.DNOBJECT_KEY) ?
                global::com.torrimex.unipaas.dotnet.DNManager.getInstance().DNObjectsCollection.GetDNObj(objDNKey2.key) :
				DNMemberInfoCollection.getInstance().get(objDNKey2.key).value;

			// Two nulls, or one null, compare as not equal; otherwise the first object's Equals
			// decides.
			if (obj1 != null && obj2 != null)
			{
				equal = obj1.Equals(obj2);
			}

			return equal;
		}

		internal static bool IsDNObjectKeyValid(int key)
		{
			return global::com.torrimex.unipaas.dotnet.DNManager.getInstance().DNObjectsCollection.IsDNObjectKeyValid(key);
		}

		/// <summary>
		/// Returns true if object represented by DNObjectsCollection can be contained in a variable of type typeName
		/// </summary>
		internal static bool IsKeyAssignableFrom (int DNObjectsCollectionKey, int assemblyHashCode, String typeName)
		{
            object obj = global::com.torrimex.unipaas.dotnet.DNManager.getInstance().DNObjectsCollection.GetDNObj(DNObjectsCollectionKey);
			Type assemblyType = ReflectionServices.GetType (assemblyHashCode, typeName);
			bool isAssignable = false;

			// False when the stored object is null or the type cannot be resolved, even though a
			// null could be held by a reference-type variable.
			if (obj != null && assemblyType != null)
			{
				isAssignable = ReflectionServices.IsAssignableFrom (assemblyType, obj.GetType ());
			}

			return isAssignable;
		}

		/// <summary>
		/// Returns true when a type2 value can be held in a type1 variable; false if either type
		/// fails to resolve.
		/// </summary>
		internal static bool AreTypesAssignable (int assemblyHashCode1, String type1, int assemblyHashCode2, String type2)
		{
			Type assemblyType1 = ReflectionServices.GetType (assemblyHashCode1, type1);
			Type assemblyType2 = ReflectionServices.GetType (assemblyHashCode2, type2);
			bool typesAssignable = false;

			if (assemblyType1 != null && assemblyType2 != null)
			{
				typesAssignable = ReflectionServices.IsAssignableFrom (assemblyType1, assemblyType2);
			}

			return typesAssignable;
		}

		#region DNMemberInfo related methods
		internal static int CreateDNMemberInfo (int ObjectHandle)
		{
            global::com.torrimex.unipaas.dotnet.DNMemberInfo dnMemberInfo = global::com.torrimex.unipaas.dotnet.DNManager.getInstance().CreateDNMemberInfo(ObjectHandle);
			return DNMemberInfoCollection.getInstance().createEntry (dnMemberInfo);
		}

		/// <summary>
		/// Any existing destination entry is removed first so the old key does not stay in the
		/// table; the destination then gets a new key for the same DNMemberInfo instance.
		/// </summary>
		internal static void CopyDNMemberInfoCollectionEntry (int srcDNMemberInfoCollectionKey, ref int destDNMemberInfoCollectionKey)
		{
			if (destDNMemberInfoCollectionKey != 0)
			{
				RemoveDNMemberInfoCollectionEntry (destDNMemberInfoCollectionKey);
			}

			DNMemberInfo srcDNMemberInfo = DNMemberInfoCollection.getInstance ().get(srcDNMemberInfoCollectionKey);

			destDNMemberInfoCollectionKey = DNMemberInfoCollection.getInstance().createEntry (srcDNMemberInfo);
		}

		internal static void RemoveDNMemberInfoCollectionEntry (int DNMemberCollectionKey)
		{
			DNMemberInfoCollection.getInstance ().remove (DNMemberCollectionKey);
		}
		#endregion
	}
}
