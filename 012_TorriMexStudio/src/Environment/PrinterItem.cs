using System.Runtime.InteropServices;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Environment
{
    /// <summary>
    /// a printer item for printer configuration - name queue print attribute and lines per page.
    /// </summary>
    public class PrinterItem : TableDataElementBase<Bridge.StudioDllWrapper.PrinterItem>, IItemName
    {
        /// <summary>
        /// name of the printer
        /// </summary>
        [ColumnProperties(ControlType = ControlTypes.TextBlock)]
        public string Name { get; private set; }
        /// <summary>
        /// the printer queue
        /// </summary>
        public string Queue { get; private set; }
        /// <summary>
        /// print attribute name
        /// </summary>
        public string AttributeName { get; private set; }
        /// <summary>
        /// print translation name
        /// </summary>
        public string TranslationName { get; private set; }
        /// <summary>
        /// lines per page
        /// </summary>
        public int Lines { get; private set; }

        /// <summary>
        /// marshals data from structure
        /// </summary>
        /// <param name="dllElement">structure holding marshalled data.</param>
        protected override void ConvertFromDllElement(Bridge.StudioDllWrapper.PrinterItem dllElement)
        {
            // All values come from the native record, and the setters are private, so a
            // PrinterItem is read-only outside this class.
            Isn = dllElement.isn;
            Name = MarshalObject.UnmarshalAndFreeAnsi(dllElement.name);
            Queue = MarshalObject.UnmarshalAndFreeAnsi(dllElement.queue);
            AttributeName = MarshalObject.UnmarshalAndFreeAnsi(dllElement.attributeName);
            TranslationName = MarshalObject.UnmarshalAndFreeAnsi(dllElement.translationName);
            // Lines per page is copied as is, with no range check.
            Lines = dllElement.lines;
        }

        /// <summary>
        /// unmarshals data into structure
        /// </summary>
        /// <param name="dllElement">structure for holding marshalled data.</param>
        protected override void ConvertToDllElement(Bridge.StudioDllWrapper.PrinterItem dllElement)
        {
            dllElement.isn = Isn;
            dllElement.name = Marshal.StringToCoTaskMemAnsi(Name);
            dllElement.queue = Marshal.StringToCoTaskMemAnsi(Queue);
            dllElement.attributeName = Marshal.StringToCoTaskMemAnsi(AttributeName);
            dllElement.translationName = Marshal.StringToCoTaskMemAnsi(TranslationName);
            dllElement.lines = Lines;
        }

        /// <summary>
        /// item Isn.
        /// </summary>
        public override int Isn { get; set; }
        /// <summary>
        /// Never assigned in this class, so it keeps the int default 0 unless a caller sets it.
        /// </summary>
        public override int HeaderIsn { get; set; }
    }
}
