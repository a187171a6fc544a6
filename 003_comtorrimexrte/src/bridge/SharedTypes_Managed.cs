// Types shared by the runtime engine and its core: their layout is the one the core reads and
// writes through native memory.
using System;
using System.Runtime.InteropServices;

namespace SharedTypes_Managed
{
	/// <summary>
	/// An expression value: storage type letter, null flag, and len bytes of data.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct ManagedExpVal
	{
		public sbyte attr;
		public byte isNull;
		public int len;
		public IntPtr data;
		public sbyte blobContentType;
	}

	/// <summary>
	/// A key into one of the .NET object collections.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct ManagedDNCollectionKey
	{
		public enum DN_KEY_TYPE
		{
			DNOBJECT_KEY = 0,
			DNMEMBERINFO_KEY = 1
		}

		public DN_KEY_TYPE KeyType;
		public int key;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct BridgeTestStruct_M
	{
		public int i;
		public int j;
	}

	/// <summary>
	/// The sample structure of the bridge's round-trip method.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public class BridgeTestClass_M
	{
		public int iVar;
		public bool bnFlag;
		[MarshalAs(UnmanagedType.LPStr)]
		public string Str;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public sbyte[] arr = new sbyte[6];
		public BridgeTestStruct_M obj;
	}
}
