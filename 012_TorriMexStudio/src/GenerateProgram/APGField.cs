using System;
using System.ComponentModel;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.GenerateProgram
{
    /// <summary>
    /// A column of the program to generate: a field of the main table or of a selected link. Only
    /// selectable fields get a SelectedIndex and a FieldOrder; the engine receives every field.
    /// </summary>
    class APGField : ITableElement
    {
        /// <summary>
        /// The columns of several tables share one keyed collection, so each gets its own Isn.
        /// </summary>
        private static int lastIsn;

        public APGField(string name, ComplexIsn dataSourceISN, int groupIDX)
        {
            Isn = ++lastIsn;
            Name = name;
            DataSourceISN = dataSourceISN;
            GroupIDX = groupIDX;
        }

        public string Name { get; private set; }

        public ComplexIsn DataSourceISN { get; private set; }

        /// <summary>
        /// 1 for the main table, and the next number for each selected link.
        /// </summary>
        public int GroupIDX { get; private set; }

        public int SelectedIndex { get; set; }

        public int FieldOrder { get; set; }

        #region ITableElement

        public int Isn { get; private set; }

        public int HeaderIsn
        {
            get { return 0; }
        }

        public SetDirtyDelegate SetDirtyDelegate { get; set; }

        public PropertyChangeCallback PropertyChangeDelegate { get; set; }

        /// <summary>
        /// The columns travel to the engine inside the APG_ITEM, never as rows of their own.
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
