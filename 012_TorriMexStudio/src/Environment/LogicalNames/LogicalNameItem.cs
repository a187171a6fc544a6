using System.Runtime.InteropServices;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Environment.LogicalNames
{
    /// <summary>
    /// holds an item in the logical names table - namely the translation object for each logical name
    /// </summary>
    class LogicalNameItem  : TableDataElementBase<StudioDllWrapper.LogicalNameItem>, IItemName
    {
        #region EnvColumnsFields

        /// <summary>
        /// the logcal name in the system registry
        /// </summary>
        [ColumnProperties(LayoutWeight = 1)]
        public string Name { get; private set; }

        /// <summary>
        /// the mapped path
        /// </summary>
        [ColumnProperties(LayoutWeight = 2, ForceLTR = true)]
        public string Translation { get; private set; }

        #endregion

        /// <summary>
        /// item Isn
        /// </summary>
        public override int Isn { get; set; }

        /// <summary>
        /// marshal data item for input
        /// </summary>
        /// <param name="dllElement">unmarshalled data item</param>
        protected override void ConvertFromDllElement(StudioDllWrapper.LogicalNameItem dllElement)
        {
            // Each item is filled from the native record. Name and Translation have private
            // setters, so they stay as loaded.
            Isn = dllElement.isn;
            Name = MarshalObject.UnmarshalAndFreeAnsi(dllElement.name);
            Translation = MarshalObject.UnmarshalAndFreeAnsi(dllElement.translation);
        }

        /// <summary>
        /// there is only one header item for those elements
        /// </summary>
        public override int HeaderIsn
        {
            // Always 0, whatever row this is, because the logical names table has a single header.
            get { return 0; }
            set { } // the single header never changes
        }

        protected override void ConvertToDllElement(StudioDllWrapper.LogicalNameItem dllElement)
        {
            dllElement.isn = Isn;
            dllElement.name = Marshal.StringToCoTaskMemAnsi(Name);
            dllElement.translation = Marshal.StringToCoTaskMemAnsi(Translation);
        }
    }
}
