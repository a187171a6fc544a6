/*
 * Header item for one task in the variables hierarchy, grouping that task's variables. Its Name
 * shows the task's display name and ignores writes. Marshaling throws NotSupportedException, and
 * every field validation succeeds with an empty message.
 */
using System;
using System.ComponentModel;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using com.torrimex.util;

namespace TorriMex.Studio.Program.Variables
{
    public class VariableItemsContainer : IVariableItem
    {

        [ColumnProperties(IsVisible = true)]
        public string Name
        {
            // Needs a non-null Task; the enumerator's sentinel container is built with a null
            // Task.
            get { return Task.DisplayName; }
            set { }
        }

        public SetDirtyDelegate SetDirtyDelegate { get; set; }
        public PropertyChangeCallback PropertyChangeDelegate { get; set; }
        public int Isn { get; set; }
        public int HeaderIsn { get; set; }
        public DataViewOperationType Type { get; set; }

        public Task Task { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            // Raises PropertyChanged only when a handler is attached.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, eventArgs);
            }
        }

        public VariableItemsContainer(Task task)
        {
            Task = task;
        }

        public System.IntPtr MarshalData(object dataManager)
        {
            throw new System.NotSupportedException();
        }

        public void UnmarshalData(IntPtr marshalledData, object DataManager)
        {
            throw new System.NotSupportedException();
        }

        public bool ValidateFieldData(string fieldName, object newValue, out string errorMessage)
        {
            // Any field name and value pass.
            errorMessage = "";
            return true;
        }
    }
}
