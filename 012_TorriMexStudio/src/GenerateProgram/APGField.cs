using System;
using System.ComponentModel;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.GenerateProgram
{
    /// <summary>
    /// One field offered by the wizard. SelectedIndex is its 1-based place among the selected
    /// fields of its table (0: not selected), FieldOrder its place in the generated program, and
    /// GroupIDX the table it comes from (1: the main table, then each selected link). The row is
    /// sent to the engine by ProgramGenerationParameters, so it is never marshalled on its own.
    /// </summary>
    class APGField : ITableElement
    {
        private int selectedIndex;
        private int fieldOrder;

        public APGField(string name, ComplexIsn dataSourceIsn, int groupIDX)
        {
            Name = name;
            DataSourceISN = dataSourceIsn;
            GroupIDX = groupIDX;
        }

        #region Columns

        [ColumnProperties(DisplayIndex = 1, MaxLength = 100)]
        public string Name { get; private set; }

        [ColumnProperties(DisplayIndex = 2, MinValue = 0)]
        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                if (selectedIndex != value)
                {
                    selectedIndex = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("SelectedIndex"));
                }
            }
        }

        [ColumnProperties(DisplayIndex = 3, MinValue = 0)]
        public int FieldOrder
        {
            get { return fieldOrder; }
            set
            {
                if (fieldOrder != value)
                {
                    fieldOrder = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("FieldOrder"));
                }
            }
        }

        #endregion

        public ComplexIsn DataSourceISN { get; private set; }

        public int GroupIDX { get; private set; }

        #region ITableElement Members

        public int Isn { get; set; }

        public int HeaderIsn
        {
            get { return 0; }
        }

        public SetDirtyDelegate SetDirtyDelegate { get; set; }

        public PropertyChangeCallback PropertyChangeDelegate { get; set; }

        public IntPtr MarshalData(object dataManager)
        {
            throw new NotSupportedException();
        }

        public void UnmarshalData(IntPtr marshalledData, object DataManager)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, eventArgs);
            }
        }

        #endregion
    }
}
