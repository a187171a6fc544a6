/*
 * Manages the IO device lines of one task. It loads them into a DataElementCollection from the
 * task's handle and creates, deletes and commits lines. It keeps each line's event handlers
 * registered for as long as the line is in the collection. Screen property changes mark the
 * manager dirty and, for the media type or description, rebuild the property list of the changed
 * line. Navigation for undo and redo points at the IO devices tab of the tabbed presenter.
 */
namespace TorriMex.Studio.Program.IODevices
{
    //  ------------------------------------------------------------------------
    using System;
    using System.ComponentModel;

    using log4net;

    using DataElement;
    using TorriMex.Studio.Program;
    using Properties;
    using Repositories.Programs;
    using Navigation;
    using com.torrimex.util;

    /// <summary>
    /// This class holds the IODevices line.
    /// </summary>
    public class IODevices : TaskMultipleElementManager
    {
        #region 2011-003-Undo/Redo

        protected override NavigationHintBase NavigationHint
        {
            get { return new NavigateInTabbedPresenterHint(Resources.IODevices_s); }
        }

        #endregion

        /*========================================================================
            Constructors
        *------------------------------------------------------------------------*/
        // ---------------------------------------------------------------------
        public IODevices(Task taskRelated, ILog log)
            : base(taskRelated, DllObjectType.IODevice)
        {
            // The collection calls CreateItem for each element it builds and is handed SetDirty as
            // its dirty callback.
            DataElementCollection = new DataElementCollection(CreateItem, log, SetDirty);
        }

        //************************ CreateItem **************************
        public virtual ITableElement CreateItem(IntPtr marshalledData, object DataManager)
        {
            ITableElement i_TableElement = new IODevice(Task);
            // Handlers are registered at creation; DeleteLine unregisters them, and InitData
            // registers them again for every loaded element.
            RegisterLineEventHandlers(i_TableElement);
            return i_TableElement;
        }

        public override void Open()
        {
            DataElementCollection.Open(Task.Handle, Task.Isn, DllObjectType.IODevice);
        }

        internal override ITableElement CreateLine(InsertLocation insertLocation, ITableElement itemBefore)
        {
            // When the line goes after the task header, null is passed as the preceding item, so
            // the header is never given to CreateLine as a predecessor.
            return (IODevice)CreateLine((itemBefore is TaskHeader)?null:itemBefore, 0);
        }

        internal override Bridge.StudioDllWrapper.MESSAGE_CODE DeleteLine(ITableElement element, object operationArgs)
        {
            // Handlers are removed before the base delete, so a deleted line no longer reaches
            // this manager's handlers.
            UnregisterLineEventHandlers(element);

            return base.DeleteLine(element, operationArgs);
        }

        internal override bool CanDeleteLine(ITableElement CurrentItem)
        {
            return CurrentItem != null;
        }

        internal override System.Type ElementType
        {
            get { return typeof(IODevice); }
        }

        public override void CommitChanges(object currentEdit)
        {
            IODevice ioDevice = currentEdit as IODevice;
            // Commits through the handle of the task's IODevices manager; a currentEdit that is
            // not an IODevice arrives as null.
            UpdateElement(Task.IODevices.Handle, ioDevice);
        }

        public override void InitData()
        {
            base.InitData();

            foreach (ITableElement element in DataElementCollection)
            {
                RegisterLineEventHandlers(element);
            }
        }

        protected override void CreateHierarchyTraversingEnumerator()
        {
            hierarchyTraversingEnumerator = new TaskItemHierarchyEnumerator(this);
        }

        public override void ScreenPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.ScreenPropertyChanged(sender, e);

            // A null argument falls through to the default case, and the line is still marked
            // dirty below.
            switch (e?.PropertyName)
            {
                case "MediaType":
                case "Description":
                    ChangePropertyList((ITableElement)sender);
                    break;
                default:
                    break;
            }

            IsDirty = true;
        }

        private void ChangePropertyList(ITableElement currentItem)
        {
            // Lines that do not hold a property list skip the clear, but the displayed properties
            // are refreshed either way.
            if (currentItem is IPropertyListContainer)
            {
                ((IPropertyListContainer)currentItem).ClearProperties(true);
            }

            RefreshProperties();
        }

        internal override bool ValidateFieldData(ITableElement item, string fieldIndex, object newValue, out string errorMessage)
        {
            // Every field value is accepted, with an empty message.
            errorMessage = "";
            return true;
        }

        #region IMultipleElementManager Implementation
        /// <summary>
        /// determines whether the multiple element manager supports manipulation (doubling) 
        /// or its elements.
        /// </summary>
        /// <param name="CurrentItem">Currently selected element.</param>
        /// <returns>True if manipulation (doubling) of an element is supported</returns>
        public override bool SupportLineManipulation(LineManipulationType lineManipulationType, ITableElement CurrentItem)
        {
            bool supportsLineManipulationResult = true;
            switch (lineManipulationType)
            {
                case LineManipulationType.Double:
                    // Only doubling depends on the current item; any other manipulation type is
                    // reported as supported.
                    supportsLineManipulationResult = CurrentItem is IODevice;
                    break;
            }
            return supportsLineManipulationResult;
        }

        /// <summary>
        /// determines whether the multiple element manager supports multi selection operations.
        /// </summary>
        /// <returns>True if multi selectioning is supported</returns>
        public override bool SupportMultiSelection()
        {
            return true;
        }

        /// <summary>
        /// Retrieve a reference object representing the given element
        /// </summary>
        /// <returns>Element's element reference.</returns>
        public override ElementReferenceBase GetElementReference(ITableElement item)
        {
            TaskElementReference elementReference = Task.CreateIODeviceReference();

            if (item != null)
            {
                // With a null item, the reference is returned without a display index being set.
                elementReference.DisplayIndex = GetDisplayIndexOfItem(item, elementReference.GetCollectionDelegate);
            }

            return elementReference;
        }
        #endregion // IMultipleElementManager Implementation
    }
}
