/*
 * Carries one typed value between the studio and the DLL's MGVAL_ITEM. ValType tells which field
 * holds the value, and the typed constructor initialises only that field. ConvertToDllElement
 * allocates both strings in COM task memory on every call. ConvertFromDllElement copies both
 * strings out and frees them, so the string pointers in a native item are invalid once it has been
 * read.
 */
using System;
using System.Runtime.InteropServices;
using com.torrimex.util;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Utils
{
    [Serializable]
    public class MgVal : IConvertible<StudioDllWrapper.MGVAL_ITEM>
    {
        public MgVal()
        {
        }

        /// <summary>
        /// The int is cast to ValType, so a number with no matching member reaches the default
        /// case.
        /// </summary>
        public MgVal(int valType) : this((ValType)valType) { }

        public MgVal(ValType valType)
        {
            switch (valType)
            {
                case ValType.STRING: 
                    ValType = ValType.STRING;
                    StrVal = String.Empty;
                    break;
                case ValType.NUMERIC:
                    ValType = ValType.NUMERIC;
                    IntVal = 0;
                    break;
                case ValType.BOOLEAN:
                    ValType = ValType.BOOLEAN;
                    BoolVal = false;
                    break;
                case ValType.UNICODE: 
                    ValType = ValType.UNICODE;
                    UStrVal = String.Empty;
                    break;
                // An unknown type leaves every field at its default value.
                default: break; //do nothing
            }
        }

        public ValType ValType;
        public String StrVal;
        public String UStrVal;
        public int IntVal;
        public double DoubleVal;
        public bool BoolVal;
        public bool IsIntVal;

        public void ConvertFromDllElement(StudioDllWrapper.MGVAL_ITEM dllData)
        {
            ValType = (ValType)dllData.ValType;
            StrVal = MarshalObject.UnmarshalAndFreeAnsi(dllData.StrVal);
            UStrVal = MarshalObject.UnmarshalAndFreeUnicode(dllData.UStrVal);
            IntVal = dllData.IntVal;
            DoubleVal = dllData.DoubleVal;
            BoolVal = dllData.BoolVal;
            IsIntVal = dllData.IsIntVal;
        }

        public void ConvertToDllElement(ref StudioDllWrapper.MGVAL_ITEM dllData)
        {
            dllData.ValType = (char)ValType;
            // A null string becomes a zero pointer; any other string becomes a new task-memory
            // block on each call.
            dllData.StrVal = Marshal.StringToCoTaskMemAnsi(StrVal);
            dllData.UStrVal = Marshal.StringToCoTaskMemUni(UStrVal);
            dllData.IntVal = IntVal;
            dllData.DoubleVal = DoubleVal;
            dllData.BoolVal = BoolVal;
            dllData.IsIntVal = IsIntVal;
        }
    }
}
