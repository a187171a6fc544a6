/*
 * Wraps one unsigned bit mask and copies it, unchanged, to and from the DLL's MASK_ITEM structure.
 */
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Utils
{
    public class Mask
    {
        public uint mask { get; set; }

        public void ConvertFromDllElement(StudioDllWrapper.MASK_ITEM dllData)
        {
            mask = dllData.mask;
        }

        public void ConvertToDllElement(ref StudioDllWrapper.MASK_ITEM dllData)
        {
            dllData.mask = mask;
        }
    }
}
