using System;
using System.Runtime.InteropServices;

namespace TorriMex.Studio.Utils
{
    /// <summary>
    /// Helpers for arrays whose element memory is allocated with AllocHGlobal on one side and
    /// released on the other.
    /// </summary>
    internal static class CustomMarshal
    {
        /// <summary>
        /// Marshal.Copy does not support copying from a pointer to an array of IntPtr ele-ments. 
        /// This method converts marshaledArray to a managed array of type String.
        /// </summary>
        /// <param name="marshaledArray">unmanaged pointer of the array of strings</param>
        /// <param name="size">number of elements in the unmanaged array</param>
        /// <returns></returns>
        public static String[] IntPtrToStringArray(System.IntPtr marshaledArray, uint size)
        {
            // Each slot is one pointer wide, so the offset steps by 8 in a 64-bit process and by 4
            // in a 32-bit one.
            int offset = 0;
            var managedArray = new String[size];
            for (int i = 0; i < size; i++)
            {
                System.IntPtr temp = Marshal.ReadIntPtr(marshaledArray, offset);
                managedArray[i] = Marshal.PtrToStringUni(temp);
                // The element strings become owned here and are freed after copying; the outer
                // array itself is left to the caller.
                Marshal.FreeHGlobal(temp);                          
                offset += Marshal.SizeOf(typeof(System.IntPtr));     
            }

            return managedArray;
        }

        public static Int32[] IntPtrToIntArray(System.IntPtr Ptr, int size)
        {
            Int32[] res = new Int32[size];
            // Reads exactly size 32-bit values, so Ptr must point to at least size * 4 bytes.
            Marshal.Copy(Ptr, res, 0, size);
            return res;
        }

        /// <summary>
        /// The returned block is AllocHGlobal memory owned by the caller. The delegates must stay
        /// referenced for as long as native code may call through these pointers.
        /// </summary>
        public static System.IntPtr DelegatesToIntPtr(int delegateCnt, params Delegate[] delegateArray)
        {
            IntPtr dllMethodPointersArray = IntPtr.Zero; // pointer to a list of Methods that will be sent to the dll
            dllMethodPointersArray = Marshal.AllocHGlobal(delegateCnt * Marshal.SizeOf(typeof(System.IntPtr)));
            IntPtr hInt = dllMethodPointersArray;

            // We inserting the delegates to the CLR into a new list in the right order
            for (int i = 0; i < delegateCnt; i++)
            {
                Marshal.WriteIntPtr(hInt, Marshal.GetFunctionPointerForDelegate(delegateArray[i]));
                hInt += Marshal.SizeOf(typeof(System.IntPtr));
            }

            return dllMethodPointersArray;
        }
    }
}
