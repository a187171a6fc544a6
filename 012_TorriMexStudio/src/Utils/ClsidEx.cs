/*
 * Holds one class-identifier entry (a GUID, a create flag and a name) and copies it to and from
 * the native CLSID_EX_ITEM struct, turning the native integer flag into a bool and the native name
 * pointer into a managed string.
 */
using TorriMex.Studio.Bridge;

using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Utils
{
    /// <summary>
    /// [CLASS_ID_EX_ITEM]
    /// </summary>
    [System.Serializable()]
    class ClsidEx : IConvertible<StudioDllWrapper.CLSID_EX_ITEM>
    {
        private const int PRIME_NUMBER = 37;
        private const int SEED = 23;

        public GUID guid
		{
			get;
			set;
		}
        public bool CanCreate
        {
            get;
            set;
        }
        public string Name
		{
			get;
			set;
		}

        #region IConvertible<StudioDllWrapper.CLSID_EX_ITEM> Members

        public void ConvertFromDllElement(StudioDllWrapper.CLSID_EX_ITEM dllData)
        {
            // The GUID object is created on first read so a fresh instance can be filled straight
            // from native data.
            if (guid == null)
            {
                guid = new GUID();
            }
            guid.ConvertFromDllElement(dllData.clsid);
            CanCreate = dllData.canCreate != 0;
            Name =  MarshalObject.UnmarshalAndFreeAnsi(dllData.Name);
        }

        public void ConvertToDllElement(ref StudioDllWrapper.CLSID_EX_ITEM dllData)
        {
            guid.ConvertToDllElement(ref dllData.clsid);
            dllData.canCreate = CanCreate ? 1 : 0;
            dllData.Name = MarshalObject.MarshalStringAnsi(Name);
        }
        #endregion
    }
}
