/*
 * Converts managed values to native pointers for calls into the DLL and back, with each Marshal
 * method paired with an UnMarshal or Free method. Small value types travel inside the pointer
 * value itself, so their unmarshal methods have nothing to release. Strings and structures are
 * copied into COM task memory and released with FreeCoTaskMem, and the read-back methods copy the
 * data out before freeing it. ArrayToIntPtr instead allocates from the global heap, and
 * IntPtrToArray copies native Int32 data into an array the caller supplies.
 */
using System;
using System.Runtime.InteropServices;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Utils
{
    public static class MarshalObject
    {
        public static System.IntPtr MarshalInt(int intValue)
        {
            // The number itself is the pointer value: 5 becomes a pointer holding 5, and nothing
            // is allocated.
            return (System.IntPtr)intValue;
        }

        // do nothing since int value type is not allocated 
        public static void UnMarshalInt(System.IntPtr value)
        {
        }

        public static System.IntPtr MarshalLong(int intValue)
        {
            return (System.IntPtr)intValue;
        }

        // do nothing since long value type is not allocated 
        public static void UnMarshalLong(System.IntPtr value)
        {
        }

        public static System.IntPtr MarshalChar(char c)
        {
            // The char's code becomes the pointer value, so 'A' becomes 65.
            return (System.IntPtr)c;
        }

        // do nothing since char value type is not allocated 
        public static void UnMarshalChar(System.IntPtr value)
        {
        }

        public static System.IntPtr MarshalStringAnsi(String str)
        {
            return Marshal.StringToCoTaskMemAnsi(str);
        }

        public static void UnMarshalStringAnsi(System.IntPtr strPtr)
        {
            UnmarshalAndFreeAnsi(strPtr);
        }

        public static System.IntPtr MarshalStringUni(String str)
        {
            return Marshal.StringToCoTaskMemUni(str);
        }

        public static void UnMarshalStringUni(System.IntPtr strPtr)
        {
            UnmarshalAndFreeUnicode(strPtr);
        }


        public static System.IntPtr MarshalBool(bool boolValue)
        {
            // true is sent as 1 and false as 0.
            return MarshalInt(boolValue ? 1 : 0);
        }

        public static void UnMarshalBool(System.IntPtr strPtr)
        {
        }

        public static System.IntPtr MarshalStructure(Object o)
        {
            System.IntPtr resPtr = System.IntPtr.Zero;
            if (o != null)
            {
                // The block is exactly Marshal.SizeOf(o) bytes. Passing false tells StructureToPtr
                // that the fresh block holds no earlier structure to free.
                resPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(o));
                Marshal.StructureToPtr(o, resPtr, false);
            }
            return resPtr;
        }

        public static void FreeMarshaledStructure(System.IntPtr value)
        {
            // A zero pointer, which MarshalStructure returns for null, is skipped. Only the block
            // itself is released; pointers stored inside the structure are not freed here.
            if (value != System.IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(value);
            }
        }
        
        public static System.IntPtr MarshalConvertible<DLLElementType>(IConvertible<DLLElementType> element)
            where DLLElementType : new()
        {
            System.IntPtr valuePtr = System.IntPtr.Zero;
            if (element != null)
            {
                // A fresh DLL structure is filled by the element and then copied into task memory.
                // The result is released with FreeMarshaledStructure.
                DLLElementType dllIntervalElement = new DLLElementType();
                element.ConvertToDllElement(ref dllIntervalElement);
                valuePtr = MarshalStructure(dllIntervalElement);
            }
            return valuePtr;
        }

        public static IConvertible<DLLElementType> UnMarshalAndFreeConvertible<DLLElementType>(CreateNewDelegate<IConvertible<DLLElementType>> createNew, IntPtr ptr)
            where DLLElementType : new()
        {
            IConvertible<DLLElementType> result = null;
            
            if (ptr != System.IntPtr.Zero)
            {
                // The structure is copied into managed memory before the native block is freed at
                // the end, so the result does not depend on that block. A zero pointer returns
                // null without calling createNew.
                DLLElementType rangeElement = (DLLElementType)Marshal.PtrToStructure(ptr, typeof(DLLElementType));
                result = createNew(ptr, null);
                result.ConvertFromDllElement(rangeElement);
                FreeMarshaledStructure(ptr);
            }
            return result;
        }
        
        public static System.String UnmarshalAndFreeAnsi(System.IntPtr marshalledData)
        {
            // The finally block frees the memory even when the read throws. For a zero pointer,
            // PtrToStringAnsi returns null and FreeCoTaskMem does nothing.
            try
            {
                return Marshal.PtrToStringAnsi(marshalledData);
            }
            finally
            {
                // Free the unmanaged memory.
                Marshal.FreeCoTaskMem(marshalledData);
            }
        }

        public static System.String UnmarshalAndFreeUnicode(System.IntPtr marshalledData)
        {
            // Same pattern as UnmarshalAndFreeAnsi, but the text is read as UTF-16.
            try
            {
                return Marshal.PtrToStringUni(marshalledData);
            }
            finally
            {
                // Free the unmanaged memory.
                Marshal.FreeCoTaskMem(marshalledData);
            }
        }

        /// <summary>
        /// Converts a array (Row or Column) to IntPtr
        /// </summary>
        /// <param name="array"></param>
        /// <returns></returns>
        public static System.IntPtr ArrayToIntPtr(Array array)
        {
            int numOfElement = array.Length;
            int elementSize = Marshal.SizeOf(array.GetType().GetElementType());
            Type t = array.GetType().GetElementType();
            IntPtr pnt = (IntPtr)0;
            // The block comes from AllocHGlobal, so it is released with FreeHGlobal rather than
            // the CoTaskMem frees above. For an int[3] it is 12 bytes, with elements at offsets 0,
            // 4 and 8.
            pnt = Marshal.AllocHGlobal(elementSize * numOfElement);

            TypeCode type = Type.GetTypeCode(t);
            for (int i = 0; i < numOfElement; i++)
            {               
                // Only structure-like elements (TypeCode.Object) and Int32 elements are written.
                // Slots for any other element type are left as allocated.
                switch (type)
                {
                    case TypeCode.Object:
                        // false: the memory is fresh, so there is no earlier structure to free.
                        Marshal.StructureToPtr(array.GetValue(i), ((IntPtr)(pnt.ToInt64() + (i * elementSize))), false);
                        break;
                    case TypeCode.Int32:
                        Marshal.WriteInt32(((IntPtr)(pnt.ToInt64() + (i * elementSize))), (int)array.GetValue(i));
                        break;
                }
            }

            return pnt;
        }

        /// <summary>
        /// Converts the IntPtr to a Array
        /// </summary>
        /// <param name="intPtr"></param>
        /// <param name="array"></param>
        public static void IntPtrToArray(System.IntPtr intPtr, Array array)
        {
            int numOfElement = array.Length;
            Type t = array.GetType().GetElementType();
            TypeCode typeOfElement = Type.GetTypeCode(t);
            int elementSize = Marshal.SizeOf(t);

            // The array's length decides how many values are read, so the caller sizes it to match
            // the native data. Element i is read at offset i × 4, and arrays of any other element
            // type are left unchanged.
            for (int i = 0; i < numOfElement; i++)
            {
                if (typeOfElement == TypeCode.Int32)
                {
                    array.SetValue(Marshal.ReadInt32(intPtr + (i * elementSize)), i);              
                }
            }
        }
    }
}
