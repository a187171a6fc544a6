using System.Windows;

namespace TorriMex.Studio.DataElement
{
    /// <summary>
    /// An interface for a pick list, that holds a reference to its name.
    /// Needed to help determine weather a property settings belongs to a task pick list
    /// or some other pick list.
    /// </summary>
    internal interface IPickListName
    {
        /// <summary>
        /// Lets a caller tell a task pick list apart from other pick lists by name.
        /// </summary>
        string PickListName {get;}
    }
}
