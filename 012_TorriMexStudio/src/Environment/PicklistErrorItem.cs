/*
 * Adapts an ErrorClassific value and a position to ITableElement, so that error classifications
 * can be listed as rows of a picklist. The error and the index are fixed in the constructor. Name
 * takes its text from the type converter of ErrorClassific, and Isn returns the index.
 */
using System;
using System.ComponentModel;
using com.torrimex.util;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Environment
{
    /// <summary>
    /// item that represents an error classification in a picklist
    /// </summary>
    class PicklistErrorItem : ITableElement, IItemName
    {
        private ErrorClassific error;
        private int index;

        public PicklistErrorItem(ErrorClassific error,int index)
        {
            this.error = error;
            this.index = index;
        }

        #region Columns

        /// <summary>
        /// name of the error classification.
        /// </summary>
        public string Name
        {
            // The converter comes from TypeDescriptor.GetConverter, so any TypeConverter attached
            // to ErrorClassific decides the text shown.
            get { return (string)System.ComponentModel.TypeDescriptor.GetConverter(typeof(ErrorClassific)).ConvertTo(error , typeof(string)); }
        }

        #endregion

        #region IDataElement Members

        public IntPtr MarshalData(object dataManager)
        {
            throw new NotImplementedException();
        }

        public void UnmarshalData(IntPtr marshalledData, object DataManager)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region ITableElement Members

        public int Isn
        {
            // Returns the constructor's index unchanged; with no setter, Isn cannot change after
            // the row is created.
            get { return index; }
        }

        public int HeaderIsn
        {
            // The error list is flat: no item has a header.
            get { return 0; }
        }

        public SetDirtyDelegate SetDirtyDelegate { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
        
        private void OnPropertyChanged()
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(String.Empty));
        }

        #endregion

        #region IDataElement Members
        

        /// <summary>
        /// The getter always reports no callback, and the setter drops any value assigned to it.
        /// </summary>
        public PropertyChangeCallback PropertyChangeDelegate
        {
            get
            {
                return null;
            }
            set
            {
                return;
            }
        }


        #endregion
    }
}
