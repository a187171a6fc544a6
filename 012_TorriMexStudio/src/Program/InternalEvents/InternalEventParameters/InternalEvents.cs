/*
 * Reads the parameter list of an internal event from the studio DLL and turns it into
 * InternalEventParameter rows shown in a table. The collection constructor fetches an unmanaged
 * list for an event code and copies its header. It then walks the contiguous item array and
 * converts each item, and finally frees the array and then the header. Each parameter is
 * display-only: its marshalling members throw NotSupportedException, and its values are set only
 * by ConvertFromDllElement.
 */
using System.Runtime.InteropServices;
using System;
using System.Windows;
using System.Windows.Controls;
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Arguments;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;
using TorriMex.Common.Controls;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.Program.InternalEvents.Filters;

namespace TorriMex.Studio.Program.InternalEvents.InternalEventParameters
{
	class InternalEventParameter : ITableElement
	{
		#region Propery Notification
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// The column attributes order the table as Name (1), Picture (2), then Attribute (3).
		/// </summary>
		[ColumnProperties(IsVisible = true, DisplayIndex = 3)]
		public char Attribute { get; set; }

		[ColumnProperties(IsVisible = true, DisplayIndex = 1, MaxLength = 30, LayoutWeight = 4)]
		public string Name { get; private set; }

		[ColumnProperties(IsVisible = true, DisplayIndex = 2, InitialLength = 15, LayoutWeight = 2)]
		public string Picture { get; set; }

		#endregion

		public int Isn { get; set; }

		public int HeaderIsn
		{
			get { throw new NotSupportedException(); }
		}
		#region ITableElement Members

		public SetDirtyDelegate SetDirtyDelegate { get; set; }

		public System.IntPtr MarshalData(object dataManager)
		{
			throw new NotSupportedException();
		}

		public void UnmarshalData(System.IntPtr marshalledData, object DataManager)
		{
			throw new NotSupportedException();
		}

		#endregion

		#region PropertyChangeDelegate

		public PropertyChangeCallback PropertyChangeDelegate { get; set; }

		private void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs eventArgs)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged.Invoke(this, eventArgs);
			}
		}

		#endregion

		#region Convertors

		/// <summary>
		/// Name goes through the MarshalObject ANSI helper and Picture through the Unicode one, so
		/// the two native string fields are read with different encodings.
		/// </summary>
		internal void ConvertFromDllElement(StudioDllWrapper.INTERNAL_EVENT_PARAMETER_ITEM dllElement)
		{
			this.Name = MarshalObject.UnmarshalAndFreeAnsi(dllElement.Name);
			this.Picture = MarshalObject.UnmarshalAndFreeUnicode(dllElement.Picture);
			this.Attribute = dllElement.Attribute;
		}

		#endregion
	}

	/// <summary>
	/// This class converts INTERNAL_EVENT_PARAMETERS_LIST struct to a collection of parameters
	/// </summary>
	class InternalEventParametersCollection : ParametersManagerBase
	{
		/// <summary>
		/// This is the byte stride between consecutive items in the unmanaged array. It is computed
		/// once from the marshalled layout of the struct.
		/// </summary>
		private static readonly int PARAMETER_ITEM_SIZE = System.Runtime.InteropServices.Marshal.SizeOf<StudioDllWrapper.INTERNAL_EVENT_PARAMETER_ITEM>(new StudioDllWrapper.INTERNAL_EVENT_PARAMETER_ITEM());

		public InternalEventParametersCollection(int eventCode)
		{
			IntPtr pItemList = StudioDllWrapper.Instance.GetInternalEventsParameters(eventCode);
			//After converting it, the pItemList is free
			ConvertFromDllElement((StudioDllWrapper.INTERNAL_EVENT_PARAMETERS_LIST)Marshal.PtrToStructure(pItemList, typeof(StudioDllWrapper.INTERNAL_EVENT_PARAMETERS_LIST)));
			Marshal.FreeCoTaskMem(pItemList);
		}

		internal override System.Type ElementType
		{
			get
			{
				return typeof(InternalEventParameter);
			}
		}
		#region Convertors

		private void ConvertFromDllElement(StudioDllWrapper.INTERNAL_EVENT_PARAMETERS_LIST dllElement)
		{
			// With a count of 0 no item is read, but the parameters array is still released
			// afterwards.
			for (int i = 0; i < dllElement.count; i++)
			{
				// Item i starts i strides past the start of the array. For example, at i = 2 the
				// offset is twice PARAMETER_ITEM_SIZE.
				var obj = (StudioDllWrapper.INTERNAL_EVENT_PARAMETER_ITEM)Marshal.PtrToStructure(dllElement.parameters + i * PARAMETER_ITEM_SIZE, typeof(StudioDllWrapper.INTERNAL_EVENT_PARAMETER_ITEM));
				dataElementCollection.AddItem(InitParameter(obj));
			}
			// The array is released only after every item has been copied out and converted.
			Marshal.FreeCoTaskMem(dllElement.parameters);
		}

		private InternalEventParameter InitParameter(StudioDllWrapper.INTERNAL_EVENT_PARAMETER_ITEM parameter)
		{
			InternalEventParameter parm = new InternalEventParameter();
			parm.ConvertFromDllElement(parameter);
			return parm;
		}

		#endregion

	}
}
