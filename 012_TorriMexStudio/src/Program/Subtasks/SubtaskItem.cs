/*
 * Holds one read-only table row for a child task: a name, an integer key and a comment. All three
 * are set once through the constructor and exposed as plain properties for the table element
 * contracts.
 */
using System;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Property;
using System.ComponentModel;
using TorriMex.Studio.Program.TaskItem;

namespace TorriMex.Studio.Program.Subtasks
{
    class SubtaskItem : ITableElement
    {
        #region Columns
        /// <summary>
        /// The column attribute limits the name to 100 characters in the table column.
        /// </summary>
        [ColumnProperties(MaxLength = 100)]
        public string Name { get; set; }
        #endregion

        #region IDataElement Members
        public SetDirtyDelegate SetDirtyDelegate { get; set; }

        public PropertyChangeCallback PropertyChangeDelegate { get; set; }

        public int Isn { get; set; }

        public int HeaderIsn { get; set; }
        #endregion
        #region ITableElement Members

        public string Comment { get; set; }
        #endregion

        /// <summary>
        /// HeaderIsn and both delegates keep their defaults, zero and null, unless a caller sets
        /// them later.
        /// </summary>
        public SubtaskItem(string name, int isn, string comment)
        {
            Name = name;
            Isn = isn;
            Comment = comment;
        }
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with this item as sender only when a handler is attached, so with
        /// no subscribers it does nothing.
        /// </summary>
        private void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, eventArgs);
        }

        #endregion

        #region IDataElement Members

        public IntPtr MarshalData(Object dataManager)
        {
            throw new NotImplementedException();
        }

        public void UnmarshalData(IntPtr marshalledData, Object DataManager)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
