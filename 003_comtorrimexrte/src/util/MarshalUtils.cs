using System;
using System.Runtime.InteropServices;

namespace com.torrimex.rte.util
{
	class MarshalUtils
	{
		/// <summary>
		/// True only in a 64-bit process, where IntPtr is 8 bytes.
		/// </summary>
		internal static bool IsIntPtr64()
		{
			if (Marshal.SizeOf(typeof(IntPtr)) != 8)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// internal static function to marshal array to native code. pointer to the array is returned
		/// NOTE:This function doesnt work if the Array is of type string.
		/// </summary>
		/// <param name="array"></param>
		/// <returns></returns>
		internal static IntPtr MarshalToIntPtr(Array array)
		{
			//Types with UnmanagedType.ByValTStr or UnmanagedType.LPWStr 
			// wont work because that strings are marshalled as char
			//pointers by .NET Framework
			int arrayLen = array.Length;
			Type arrayType = array.GetType().GetElementType();
			IntPtr pChar = new IntPtr(0);
			int classSize = Marshal.SizeOf(arrayType);
			// The caller owns this block and must release it with FreeIntPtr. Slot i starts at i *
			// classSize, so three Int32 values need 12 bytes and slot 2 starts at offset 8.
			pChar = Marshal.AllocHGlobal(classSize * arrayLen);
			TypeCode elementTypeCode = System.Type.GetTypeCode(arrayType);
			for (int i = 0; i < arrayLen; i++)
			{
				switch (elementTypeCode)
				{
					case TypeCode.Object:
						Marshal.StructureToPtr(array.GetValue(i),	//structure
						IsIntPtr64() ? new IntPtr(pChar.ToInt64()) + i * classSize : (IntPtr)(pChar.ToInt32() + (i * classSize)),	//ptr						
							false);	//fresh memory, nothing old to delete
						break;

					case TypeCode.Int32:
						Marshal.WriteInt32(IsIntPtr64() ? new IntPtr(pChar.ToInt64()) + i * classSize : (IntPtr)(pChar.ToInt32() + (i * classSize)), (int)array.GetValue(i));	//data
						break;
					// Elements that are neither structures nor Int32 leave their slot unwritten.
					default:
						//not useful in context but may be used to expand function usability 
						break;
				}
			}

			return pChar;
		}

		/// <summary>
		/// internal static function to convert bytes of data to an array 
		/// </summary>
		/// <param name="rRoot"></param>
		/// <param name="array"></param>
		internal static void UnMarshalToArray(IntPtr rRoot, Array array)
		{
			int arrayLen = array.Length;
			Type arrayType = array.GetType().GetElementType();
			int classSize = Marshal.SizeOf(arrayType);
			TypeCode elementTypeCode = System.Type.GetTypeCode(arrayType);
			for (int i = 0; i < arrayLen; i++)
			{
				switch (elementTypeCode)
				{
					case TypeCode.Object:
						array.SetValue(Marshal.PtrToStructure(
							//use 32/64 bit version based
							IsIntPtr64() ? new IntPtr(rRoot.ToInt64()) + i * classSize : (IntPtr)(rRoot.ToInt32() + (i * classSize))
							, arrayType), i);
						break;

					case TypeCode.Int32:
						// Int32 values are read by offset from rRoot. Slot i is at i * classSize
						// bytes.
						array.SetValue(Marshal.ReadInt32(rRoot, i * classSize), i);
						break;

					// Each Boolean is read as a 4-byte integer, and any nonzero value becomes
					// true.
					case TypeCode.Boolean:
						//convert 0/1 to FALSE /TRUE
						array.SetValue(Marshal.ReadInt32(rRoot, i * classSize) == 0 ? false : true, i);
						break;

					default:
						//not useful in context but may be used to expand function usability 
						break;
				}
			}
		}

		internal static Object UnMarshalIntPtrToObject(IntPtr rRoot, Type typeofManagedExpVal)
		{
			return Marshal.PtrToStructure(
				//use 32/64 bit version based
				IsIntPtr64() ? new IntPtr(rRoot.ToInt64()) : (IntPtr)(rRoot.ToInt32())
				, typeofManagedExpVal);
		}

		internal static int SizeOf(Type type)
		{
			return Marshal.SizeOf(type);
		}

		internal static IntPtr AllocIntPtr(int bytes)
		{
			return Marshal.AllocHGlobal(bytes);
		}

		/// <summary>
		/// Pass only blocks obtained from AllocIntPtr or MarshalToIntPtr.
		/// </summary>
		internal static void FreeIntPtr(IntPtr rRoot)
		{
			Marshal.FreeHGlobal(rRoot);
		}

		internal static void MarshalObjectToIntPtr(object structure, IntPtr intptr, bool deleteOld)
		{
			Marshal.StructureToPtr(structure, intptr, deleteOld);
		}
	}
}
