using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Utils
{
    [System.Serializable]
    class MgBuffer : IConvertible<StudioDllWrapper.MGBUFFER_ITEM>
    {
        public MgBuffer()
        {
        }

        public string Name { get; set; }
        public bool IsDefault { get; set; }

        #region IConvertible Members

        // update the object members from the given data element
        public void ConvertFromDllElement(StudioDllWrapper.MGBUFFER_ITEM dllData)
        {
            // Frees the native string after reading, so a given DLL item can be converted only
            // once.
            Name = MarshalObject.UnmarshalAndFreeAnsi(dllData.name);
            IsDefault = dllData.isDefault;
        }

        // update the given data element from the object's members
        public void ConvertToDllElement(ref StudioDllWrapper.MGBUFFER_ITEM dllData)
        {
            // Allocates a new native ANSI string on every call and stores its pointer in dllData.
            dllData.name = MarshalObject.MarshalStringAnsi(Name);
            dllData.isDefault = IsDefault;
        }

        #endregion
    }
}
