/*
 * Event argument types for data and selection notifications. DataChangeEventArgs carries nothing
 * itself and serves as the base for CollectionDataChangeEventArgs (collection identifier plus
 * task) and PropertyDataChangeEventArgs (property name). SelectionChangeEventArgs stands apart and
 * carries the originating object. Private setters fix the values at construction.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace TorriMex.Studio.Utils
{
    public class DataChangeEventArgs : EventArgs
    {
        public DataChangeEventArgs()
        { }

      
    }

    public class SelectionChangeEventArgs : EventArgs
    {
        public Object sender { get; set; }

        public SelectionChangeEventArgs()
        { }

        public SelectionChangeEventArgs(Object sender)
        {
            this.sender = sender;
        }
    }

    public class CollectionDataChangeEventArgs : DataChangeEventArgs
    {
        /// <summary>
        /// The one-argument form chains to the full constructor with a null task, so Task is null
        /// unless supplied.
        /// </summary>
        public CollectionDataChangeEventArgs(DataElement.DllObjectType collectionIdentifier) : this(collectionIdentifier, null) { }
        public CollectionDataChangeEventArgs(DataElement.DllObjectType collectionIdentifier, Program.Task task)
        {
            CollectionIdentifier = collectionIdentifier;
            Task = task;
        }
        public DataElement.DllObjectType CollectionIdentifier { get; private set; }
        public Program.Task Task { get; private set; }
    }

    
    public class PropertyDataChangeEventArgs : DataChangeEventArgs 
    {
        public PropertyDataChangeEventArgs(string propertyName)
        {
            this.propertyName = propertyName;
        }
        public string propertyName { get; private set; }
    }
}
