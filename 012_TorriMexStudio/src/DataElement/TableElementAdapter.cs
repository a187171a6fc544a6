/*
 * Implements ITableElement for rows that have no native line behind them. Isn and HeaderIsn read 0
 * and SetDirtyDelegate reads null, while their setters and both marshalling methods throw
 * NotImplementedException. Field validation accepts every value, and Clone makes a shallow copy.
 */
using TorriMex.Studio.Builders;
using TorriMex.Studio.Validation;
using System;
using System.ComponentModel;

namespace TorriMex.Studio.DataElement
{
    public class TableElementAdapter : ITableElement, ICloneable
    {
        [ColumnProperties(IsVisible=false)]
        public virtual int Isn
        {
            get
            {
                return 0;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        [ColumnProperties(IsVisible = false)]
        public int HeaderIsn
        {
            get { return 0;}
            set { throw new NotImplementedException(); }
        }

        public IntPtr MarshalData(object dataManager)
        {
            throw new NotImplementedException();
        }

        public void UnmarshalData(IntPtr marshalledData, object DataManager)
        {
            throw new NotImplementedException();
        }
        
        [ColumnProperties(IsVisible = false)]
        public SetDirtyDelegate SetDirtyDelegate
        {
            get
            {
                return null;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public PropertyChangeCallback PropertyChangeDelegate { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(String propName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
        #region ICloneable Members

        /// <summary>
        /// Shallow copy; the PropertyChanged delegate field is copied too, so the clone notifies
        /// the same subscribers.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        #endregion

        /// <summary>
        /// Always accepts the value and returns an empty error message.
        /// </summary>
        public bool ValidateFieldData(string fieldName, object newValue, out string errorMessage)
        {
            errorMessage = "";
            return true;
        }
    }
}
