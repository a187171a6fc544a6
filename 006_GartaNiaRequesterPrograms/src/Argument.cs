/*
 * Defines an argument record passed to unmanaged code: a length, a type tag, and a slot for each
 * value kind.
 */
using System;
using System.Runtime.InteropServices;


namespace GartaNia.Requester.Programs
{
	/// <summary>
	/// Field order and 8-byte packing set the native layout, so reordering or adding fields changes
	/// the offsets the unmanaged side reads.
	/// </summary>
	[ StructLayout( LayoutKind.Sequential, Pack = 8 )]
	public struct Argument
	{
		internal Int32 nLength;
        /// <summary>
        /// The enum crosses as a 4-byte integer.
        /// </summary>
        [ MarshalAs( UnmanagedType.I4 ) ]
        internal EArgType valueType;
		[ MarshalAs( UnmanagedType.LPStr ) ]
		internal String alphaValue;
        [ MarshalAs( UnmanagedType.LPWStr ) ]
		internal String unicodeValue;
		internal Int64 int64Value;
		internal Int32 int32Value;
		internal double doubleValue;
        internal Int32 booleanValue;
        [ MarshalAs( UnmanagedType.I8 ) ]
		internal Int64 dateValue;
        [ MarshalAs( UnmanagedType.I4 ) ]
		internal Int32 timeValue;
		internal IntPtr byteArrayPtr;
		internal IntPtr ipAlphaValue;
		internal IntPtr ipUnicodeValue;
	}
}
