using System;
using System.Runtime.InteropServices;
using TorriMex.Studio.Bridge;
using log4net;
using System.Collections.Specialized;

namespace TorriMex.Studio.DataElement
{
    /// <summary>
    /// The LazyDataElementCollection only deals with the keys of the Dll structure items.
    /// The LazyDataElementCollection only populates the items with their keys; such that the collection itself has the correct item count.
    /// </summary>
    public class LazyDataElementCollection : DataElementCollection
    {
        /// <summary>
        /// Constructor for LazyDataElementCollection
        /// </summary>
        /// <param name="createNew">The function to call to create a new data item of type ITableElement</param>
        /// <param name="log">The logger to use</param>
        /// <param name="setDirtyDelegate">The function to call to mark the globals as dirty</param>
        public LazyDataElementCollection(CreateNewDelegate<IDataElement> createNew, ILog log, SetDirtyDelegate setDirtyDelegate)
            : base(createNew, log, setDirtyDelegate)
        {
        }
        /// <summary>
        /// Get the collection data from the dll without the items and only the keys.
        /// </summary>
        public override void InitData()
        {
            // Stays set for the whole load and is cleared only after AfterInitData.
            this.isInitializingData = true;

            this.BeforeInitData();

            IntPtr lines;
            // The native call returns the count and a CoTaskMem block holding that many 32-bit
            // keys. The block is freed below once all keys are read.
            int iCounter = StudioDllWrapper.Instance.GetKeys(this.Handle, out lines);

            int[] keys = new int[iCounter];
            IntPtr tempLines = lines;
            for (int index = 0; index < iCounter; ++index)
            {
                keys[index] = Marshal.ReadInt32(tempLines);

                // Each element holds only its key. The factory result must implement
                // ILazyTableElement.
                ILazyTableElement element = this.CreateNewDataElement(IntPtr.Zero, null) as ILazyTableElement;

                element.SetKey(keys[index]);
                this.Items.Add((ITableElement)element);

                // Advances 4 bytes, the size of one Int32 key.
                tempLines += 4;
            }
            Marshal.FreeCoTaskMem(lines);

            this.IsDataValid = true;
            this.AfterInitData();
            this.isInitializingData = false;
            this.invalidateItems.Clear();
            // A single Reset is raised after the loop, once all items and the valid flag are in
            // place.
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

    }
}
