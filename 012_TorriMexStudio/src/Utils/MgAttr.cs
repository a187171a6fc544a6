/*
 * Holds one storage attribute entry and copies it to and from the native MgAttrItem struct,
 * narrowing the attribute enum to a char and passing DnType as an ANSI string through
 * MarshalObject.
 */
using com.torrimex.util;

using TorriMex.Studio.Bridge;

using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Utils
{
    public class MgAttr : IConvertible<StudioDllWrapper.MgAttrItem>
    {
        public StorageAttributeType attr;
        public string DnType;
        public char cellAttr;
        

        #region IConvertible<StudioDllWrapper.MgAttrItem> Members

        public void ConvertToDllElement(ref StudioDllWrapper.MgAttrItem dllElement)
        {
            dllElement.attr = (char)attr;
            dllElement.DnType = MarshalObject.MarshalStringAnsi(DnType);
            dllElement.cellAttr = cellAttr;
        }

        public void ConvertFromDllElement(StudioDllWrapper.MgAttrItem dllElement)
        {
            // The native char is cast straight to StorageAttributeType with no range check.
            attr = (StorageAttributeType)dllElement.attr;
            DnType = MarshalObject.UnmarshalAndFreeAnsi(dllElement.DnType);
            cellAttr = dllElement.cellAttr;
        }
        #endregion
    }
}
