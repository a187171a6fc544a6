using System;
using System.ComponentModel;

namespace TorriMex.Studio.DataElement {
	/// <summary>
	/// An element that marshals its data to and from native memory and reports changes.
	/// </summary>
	public interface IDataElement : INotifyPropertyChanged{
		SetDirtyDelegate SetDirtyDelegate { get; set; }		
		PropertyChangeCallback PropertyChangeDelegate { get; set; }
		
		/// <summary>
		/// Populate the MarshalledData with the properties of the DataElement.
		/// </summary>
		IntPtr MarshalData(Object dataManager);

		/// <summary>
		/// Use the marshalled data to set the fields of the DataElement object.
		/// </summary>
		/// <param name="marshalledData"></param>
		void UnmarshalData(IntPtr marshalledData, Object DataManager);
	}
}
