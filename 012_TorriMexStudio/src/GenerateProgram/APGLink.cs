using System;
using System.ComponentModel;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Repositories.Tables;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.GenerateProgram
{
    /// <summary>
    /// One foreign key of the wizard's table. A selected link adds the referenced table's fields
    /// to the generated program. The row is sent to the engine by ProgramGenerationParameters, so
    /// it is never marshalled on its own.
    /// </summary>
    class APGLink : ITableElement
    {
        private bool isSelected;

        /// <summary>
        /// Index is the link's 1-based position in the table's foreign keys, and also its Isn.
        /// </summary>
        public APGLink(int index, string name, ComplexIsn referencedDataSourceKey)
        {
            Index = index;
            Isn = index;
            Name = name;
            ReferencedDataSource = new ComponentElementReference(referencedDataSourceKey);
            // A link whose table is gone cannot bring fields.
            IsValid = ReferencedDataSource.HasReferencedElement && ReferencedDataSource.ReferencedElement is DataSourceDefinition;
        }

        #region Columns

        [ColumnProperties(DisplayIndex = 1)]
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                // Only a valid link can be selected.
                if (isSelected != value && (IsValid || !value))
                {
                    isSelected = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("IsSelected"));
                }
            }
        }

        [ColumnProperties(DisplayIndex = 2, MaxLength = 100)]
        public string Name { get; private set; }

        #endregion

        public int Index { get; private set; }

        public bool IsValid { get; private set; }

        public ComponentElementReference ReferencedDataSource { get; private set; }

        #region ITableElement Members

        public int Isn { get; private set; }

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
