/*
 * Holds the ordered custom properties of a task element and converts them to and from the DLL's
 * CUSTOM_PROPERTIES_LIST. That struct's count and properties pointer describe a contiguous array
 * of CUSTOM_PROPERTY_ITEM structs. Reading walks the array and appends one CustomProperty per
 * item. Writing fills a managed item array from each property and marshals it to a new pointer.
 * Clone copies every property so an editor can work on the copy.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.Program.Expressions;
using com.torrimex.util;
using System.Security.Cryptography;

namespace TorriMex.Studio.Program.CustomProperties
{

	/// <summary>
	/// A collection of CustomProperty objects. Contains all the properties indexed by items properties.
	/// Corresponds to DLL/c++ CUSTOM_PROPERTIES_LIST struct.
	/// </summary>
	public class CustomPropertiesList : ICloneable, DataElement.IConvertible<CUSTOM_PROPERTIES_LIST>
	{
		/// <summary>
		/// Marshaled size of one item, used as the stride between consecutive elements of the
		/// unmanaged array.
		/// </summary>
		private static readonly int CUSTOM_PROPERTY_ITEM_SIZE = Marshal.SizeOf(new CUSTOM_PROPERTY_ITEM());

		private List<CustomProperty> customPropertyList;
		private CallOperationMode operationMode;

		public CustomPropertiesList(Task Task)
		{
			this.Task = Task;
			this.customPropertyList = new List<CustomProperty>();
		}

		public CustomPropertiesList(Task Task, CallOperationMode mode)
		{
			this.Task = Task;
			operationMode = mode;
			this.customPropertyList = new List<CustomProperty>();
		}

		public Task Task
		{
			get;
			set;
		}

		public int Count
		{
			get { return customPropertyList.Count; }
		}

		/// <summary>
		/// Appends rather than replaces, so calling this on a non-empty list keeps the existing
		/// entries. With three items of stride S the reads happen at ptr, ptr+S and ptr+2S; a count
		/// of zero or less reads nothing.
		/// </summary>
		public void ConvertFromDllElement( IntPtr ptr, int userPropCount )
		{
			for (int i = 0; i < userPropCount; i++)
			{
				// The CustomProperty constructor advances the task's custom-property ISN counter;
				// the Isn read from the item then replaces the value it assigned.
				CustomProperty custProp = new CustomProperty(Task);
				custProp.ConvertFromDllElement(ref ptr);
				customPropertyList.Add(custProp);
				ptr += CUSTOM_PROPERTY_ITEM_SIZE;
			}
		}

		/// <summary>
		/// Builds one item per property in list order and returns the pointer produced by
		/// MarshalObject.ArrayToIntPtr.
		/// </summary>
		public IntPtr ConvertToDllElement()
		{
			CUSTOM_PROPERTY_ITEM[] customPropertyItemArr = new CUSTOM_PROPERTY_ITEM[Count];
			for (int i = 0; i < Count; i++)
			{
				customPropertyItemArr[i] = new CUSTOM_PROPERTY_ITEM();
				customPropertyList[i].ConvertToDllElement(customPropertyItemArr[i]);
			}
			return TorriMex.Studio.Utils.MarshalObject.ArrayToIntPtr(customPropertyItemArr);
		}

		public void Add( CustomProperty customProperty )
		{
			this.customPropertyList.Add(customProperty);
		}

		public List<CustomProperty> GetCustomPropertiesList()
		{
			return customPropertyList;
		}

		public string CountToString()
		{
			return Count.ToString();
		}

		/// <summary>
		/// Overriden ToString method. 
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			string strCustomProperties = Properties.Resources.CrfStrCustomProperties_s;
			return String.Format("[{0} {1}]", this.customPropertyList.Count, strCustomProperties);
		}



		#region ICloneable Members

		public object Clone()
		{
			// MemberwiseClone would share the list with the original, so a fresh list of cloned
			// properties replaces it; Task and the operation mode stay shared.
			CustomPropertiesList clonedList = (CustomPropertiesList) this.MemberwiseClone();
			clonedList.customPropertyList = new List<CustomProperty>();
			foreach (var customProperty in customPropertyList)
			{
				clonedList.customPropertyList.Add((CustomProperty) customProperty.Clone());
			}
			return clonedList;
		}
		#endregion


		#region IConvertible members

		public void ConvertToDllElement( ref CUSTOM_PROPERTIES_LIST dllElement )
		{
			dllElement.count = Count;
			dllElement.properties = ConvertToDllElement();
		}

		public void ConvertFromDllElement( CUSTOM_PROPERTIES_LIST dllElement )
		{
			ConvertFromDllElement(dllElement.properties, dllElement.count);

		}

		#endregion

		#region overrides

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override bool Equals(object obj)
		{

			CustomPropertiesList listParameter = obj as CustomPropertiesList;
			if (listParameter == null)
			{
				// Any argument that is not a CustomPropertiesList, including null, counts as equal
				// only when this list is empty.
				if (customPropertyList.Count == 0)
				{
					return true;
				}
				return false;
			}

			if (this.customPropertyList.Count != listParameter.customPropertyList.Count)
			{
				return false;
			}

			// Order matters: the same properties in a different order make the lists unequal.
			for (int i = 0; i < this.customPropertyList.Count; i++)
			{
				CustomProperty parameter1 = this.customPropertyList[i];
				CustomProperty parameter2 = listParameter.customPropertyList[i];
				if (!parameter1.Equals(parameter2))
				{
					return false;
				}
			}
			return true;
		}

		#endregion
	}
}
