/*
 * Reads the native FM_STORAGE struct that a pointer refers to and keeps its maximum key length and
 * key-length mask.
 */
using System;




using System.Runtime.InteropServices;

using TorriMex.Studio.Bridge;

namespace TorriMex.Studio.Utils
{
    public class FMStorage
    {
        

        public int KeyLenMax { get; set; }

        public char KeyLenMask { get; set; }

        public void ConvertFromDllElement(ref IntPtr ptrStorage)
        {
            StudioDllWrapper.FM_STORAGE structStorage = new StudioDllWrapper.FM_STORAGE();
            // PtrToStructure copies the struct out of native memory, so the empty instance made
            // above is replaced.
            structStorage = (StudioDllWrapper.FM_STORAGE)Marshal.PtrToStructure(ptrStorage, typeof(StudioDllWrapper.FM_STORAGE));
            KeyLenMax = structStorage.keyLenMax;
            KeyLenMask = structStorage.KeyLenMask;
        }
    }    
}
