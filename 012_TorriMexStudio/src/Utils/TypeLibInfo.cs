/*
 * Converts type library descriptions and GUIDs between managed objects and the StudioDllWrapper
 * structures passed to and from native code. TypeLibInfo moves its name through MarshalObject's
 * ANSI helpers and delegates its clsid field to a nested GUID object. GUID copies its three
 * numeric fields directly and the eight bytes of Data4 one at a time.
 */
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Utils
{
    [System.Serializable]
    class TypeLibInfo : IConvertible<StudioDllWrapper.TYPELIB_INFO_ITEM>
    {
        public TypeLibInfo()
        {
        }

        public string Name { get; set; }
        public int NameLen { get; set; }
        public GUID guid { get; set; }
        public ushort MajorVer { get; set; }
        public ushort MinorVer { get; set; }
        public ulong LocaleId { get; set; }

        #region IConvertible Members

        // update the object members from the given data element
        public void ConvertFromDllElement(StudioDllWrapper.TYPELIB_INFO_ITEM dllData)
        {
            Name = MarshalObject.UnmarshalAndFreeAnsi(dllData.name);
            NameLen = dllData.nameLen;
            // An existing GUID object is reused and overwritten; a new one is created only on the
            // first conversion.
            if (guid == null)
            {
                guid = new GUID();
            }
            guid.ConvertFromDllElement(dllData.clsid);
            MajorVer = dllData.MajorVer;
            MinorVer = dllData.MinorVer;
            LocaleId = dllData.LocaleId;
        }

        // update the given data element from the object's members
        public void ConvertToDllElement(ref StudioDllWrapper.TYPELIB_INFO_ITEM dllData)
        {
            dllData.name = MarshalObject.MarshalStringAnsi(Name);
            // nameLen is recomputed from the managed string's character count rather than taken
            // from the NameLen property.
            dllData.nameLen = Name.Length;
            guid.ConvertToDllElement(ref dllData.clsid);
            dllData.MajorVer = MajorVer;
            dllData.MinorVer = MinorVer;
            dllData.LocaleId = LocaleId;
        }

        #endregion
    }

    [System.Serializable]
    public class GUID : IConvertible<StudioDllWrapper.GUID_ITEM>
    {
        public GUID()
        {
        }

        public uint Data1 { get; set; }
        public ushort Data2 { get; set; }
        public ushort Data3 { get; set; }
        public byte[] Data4 { get; set; }  // byte[8]

        #region IConvertible Members

        // update the object members from the given data element
        public void ConvertFromDllElement(StudioDllWrapper.GUID_ITEM dllData)
        {
            Data1 = dllData.Data1;
            Data2 = dllData.Data2;
            Data3 = dllData.Data3;
            // A fresh 8-byte array is made on each conversion, so this object never shares the
            // structure's array.
            Data4 = new byte[8];
            for (int i = 0; i < 8; i++)
            {
                // Exactly eight bytes are copied, the fixed length of the Data4 part of a Windows
                // GUID.
                Data4[i] = dllData.Data4[i];
            }
        }

        // update the given data element from the object's members
        public void ConvertToDllElement(ref StudioDllWrapper.GUID_ITEM dllData)
        {
            dllData.Data1 = Data1;
            dllData.Data2 = Data2;
            dllData.Data3 = Data3;
            // The structure always gets an 8-byte array; when Data4 is null, all eight bytes are
            // written as 0.
            dllData.Data4 = new byte[8];
            for (int i = 0; i < 8; i++)
            {
                if (Data4 != null)
                {
                    dllData.Data4[i] = Data4[i];
                }
                else
                {
                    dllData.Data4[i] = 0;
                }
            }
        }

        #endregion
    }
}
