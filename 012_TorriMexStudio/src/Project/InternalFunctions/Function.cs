/*
 * Represents one internal function described by native data. UnmarshalData copies a
 * FunctionDetails structure from an unmanaged pointer and passes it to ConvertFromDllElement,
 * which fills in the name, description, mask, group flags, ISN and syntax. Parenthesis is derived
 * from Syntax on every read. Conversion runs only from native to managed, and several IDataElement
 * members throw NotSupportedException.
 */
namespace TorriMex.Studio.Project.InternalFunctions
{
    using TorriMex.Studio.Bridge;
    using TorriMex.Studio.DataElement;
    using TorriMex.Studio.Utils;
    using System;
    using System.ComponentModel;
    using com.torrimex.util;
    using System.Runtime.InteropServices;

    public class Function : ITableElement
    {
        public string Name { get; private set; }
        public string Description { get; private set; }
        public ItemMasks Mask { get; private set; }
        public int GroupFlags { get; private set; }
        public string Syntax { get; set; }

        public string Parenthesis
        {
            get
            {
                // For the syntax F(x) the parentheses are at 1 and 3, a gap greater than 1, so (
                // is returned. For G() the gap is 1, which gives (), and a syntax with no ( gives
                // null. A missing ) makes IndexOf return -1, a negative gap, so () results.
                var startIndex = this.Syntax.IndexOf('(');
                if (startIndex == -1) { return null; }

                if (this.Syntax.IndexOf(')') - startIndex > 1) { return "("; }
                return "()";
            }
        }

        /// <summary>
        /// Initializes the function based on the received Dll element
        /// </summary>
        public void ConvertFromDllElement(StudioDllWrapper.FunctionDetails dllElement)
        {
            Name = StringUtils.GetUnicodeString(new string(dllElement.name));
            Description = MarshalObject.UnmarshalAndFreeUnicode(dllElement.description);
            // The native mask is cast to ItemMasks without any range check.
            Mask = (ItemMasks)dllElement.mask;
            GroupFlags = dllElement.groupFlags;
            Isn = dllElement.isn;
            Syntax = MarshalObject.UnmarshalAndFreeUnicode(dllElement.syntax);
        }

        /// <summary>
        /// Only the native-to-managed direction is supported.
        /// </summary>
        public IntPtr MarshalData(System.Object dataManager) { throw new NotSupportedException(); }

        public void UnmarshalData(IntPtr marshalledData, System.Object DataManager)
        {
            StudioDllWrapper.FunctionDetails dllElement =
                (StudioDllWrapper.FunctionDetails)Marshal.PtrToStructure(marshalledData, typeof(StudioDllWrapper.FunctionDetails));
            ConvertFromDllElement(dllElement);
        }

        #region IDataElement
        public int Isn { get; set; }
        public int HeaderIsn
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Reading this property throws, while assigning to it is accepted and ignored.
        /// </summary>
        public SetDirtyDelegate SetDirtyDelegate
        {
            get { throw new NotSupportedException(); }
            set { return; }
        }

        public PropertyChangeCallback PropertyChangeDelegate
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            var handlers = PropertyChanged;
            if (handlers != null)
            {
                handlers.Invoke(this, eventArgs);
            }
        }

        #endregion
    }
}
