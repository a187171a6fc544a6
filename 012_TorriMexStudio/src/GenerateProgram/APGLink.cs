using System;
using System.ComponentModel;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.GenerateProgram
{
    /// <summary>
    /// A foreign key of the main table, offered as a link of the program to generate; the fields of
    /// the selected links' tables join the columns.
    /// </summary>
    class APGLink : ITableElement
    {
        private bool isSelected;

        public APGLink(int index, string name, ComplexIsn referencedKey)
        {
            Index = index;
            Name = name;
            ReferencedDataSource = new ComponentElementReference(referencedKey);
        }

        /// <summary>
        /// The 1-based position of the foreign key, which is what reaches the engine.
        /// </summary>
        public int Index { get; private set; }

        public string Name { get; private set; }

        public ComponentElementReference ReferencedDataSource { get; private set; }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                if (isSelected != value)
                {
                    isSelected = value;
                    if (PropertyChanged != null)
                        PropertyChanged(this, new PropertyChangedEventArgs("IsSelected"));
                }
            }
        }

        /// <summary>
        /// A link can be generated only while the table that its foreign key references exists.
        /// </summary>
        public bool IsValid
        {
            get { return ReferencedDataSource.HasReferencedElement; }
        }

        #region ITableElement

        public int Isn
        {
            get { return Index; }
        }

        public int HeaderIsn
        {
            get { return 0; }
        }

        public SetDirtyDelegate SetDirtyDelegate { get; set; }

        public PropertyChangeCallback PropertyChangeDelegate { get; set; }

        /// <summary>
        /// The links travel to the engine inside the APG_ITEM, never as rows of their own.
        /// </summary>
        public IntPtr MarshalData(object dataManager)
        {
            throw new NotSupportedException();
        }

        public void UnmarshalData(IntPtr marshalledData, object DataManager)
        {
            throw new NotSupportedException();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
