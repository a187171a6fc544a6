/*
 * Print attribute row converted to and from Bridge.StudioDllWrapper.PrintAttributeItem. Name,
 * CommandList and Color have private setters, so only ConvertFromDllElement fills them.
 */
using System.Runtime.InteropServices;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Environment
{
    /// <summary>
    /// item in the print attribute selection manager
    /// </summary>
    public class PrintAttributeItem : TableDataElementBase<Bridge.StudioDllWrapper.PrintAttributeItem>, IItemName
    {
        #region Columns

        /// <summary>
        /// name of the print attribute.
        /// </summary>
        [ColumnProperties(DisplayIndex = 1,IsVisible=true, MaxLength = 30)]
        public string Name { get; private set; }

        public string CommandList { get; private set; }

        public char Color { get; private set; }

        #endregion

        public override int Isn { get; set; }
        public override int HeaderIsn { get; set; }

        /// <summary>
        /// Fills Isn and the three columns. HeaderIsn is not read from the structure and keeps
        /// whatever value it already had.
        /// </summary>
        protected override void ConvertFromDllElement(Bridge.StudioDllWrapper.PrintAttributeItem dllElement)
        {
            Isn = dllElement.isn;
            Name = MarshalObject.UnmarshalAndFreeAnsi(dllElement.name);
            CommandList = MarshalObject.UnmarshalAndFreeAnsi(dllElement.commandList);
            Color = dllElement.color;
        }

        /// <summary>
        /// Each string field becomes a new ANSI buffer in COM task memory, or IntPtr.Zero for a
        /// null value; Color is copied as the same char.
        /// </summary>
        protected override void ConvertToDllElement(Bridge.StudioDllWrapper.PrintAttributeItem dllElement)
        {
            dllElement.isn = Isn;
            dllElement.name = Marshal.StringToCoTaskMemAnsi(Name);
            dllElement.commandList = Marshal.StringToCoTaskMemAnsi(CommandList);
            dllElement.color = Color;
        }
    }
}
