/*
 * Bridges the native runtime executor and the managed expression evaluator: native code hands over
 * expression values as marshalled ManagedExpVal records, and the code turns them into ExpVal
 * objects and back. EvaluateCoreExpression and GetItemVal read a value through an unmanaged
 * pointer, convert it, and free both the data buffer and the record pointer themselves.
 * EvaluateOpcode sets ExpTask and then sends each opcode either to the .NET operations or to the
 * GUI and other non-.NET operations. Each path converts its arguments in, runs the matching
 * eval_op method and writes the result back with ConvertExpValToManagedExpVal. .NET values travel
 * as integer keys into DNManager and DNMemberInfoCollection entries, and this code creates or
 * removes those entries around each call.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using com.torrimex.rte.dotnet;
using com.torrimex.rte.util; 
using com.torrimex.unipaas;
using com.torrimex.unipaas.management.data;
using com.torrimex.unipaas.management.exp;
using SharedTypes_Managed;
using com.torrimex.unipaas.management.gui;
using com.torrimex.unipaas.management.tasks;
using com.torrimex.unipaas.gui;
using com.torrimex.util;
using com.torrimex.unipaas.management;

namespace com.torrimex.rte.exp
{
  /// <summary> Evaluates an expression that was defined during development-time.
  /// For example, formula expressions, Dot-Net expressions, initial values, etc.
  /// </summary>
  partial class RteExpressionEvaluator : GuiExpressionEvaluator
  {
    /// <summary>
    /// Returns the expression's result as a string, or null when the result is null. The native
    /// executor evaluates expId for the task and returns a pointer to a ManagedExpVal. After
    /// conversion, .NET results and numeric-to-boolean results get extra handling before both
    /// native buffers are released.
    /// </summary>
    internal string EvaluateCoreExpression(long contextID, int taskID, int expId, StorageAttribute resType, bool contentTypeUnicode, StorageAttribute resCellType)
    {
        string retVal = null;
        
        IntPtr ptrToExpVal = RTEmanager.CoreExecutor.EvaluateExpression(contextID, taskID, expId, (char)resType, contentTypeUnicode, (char)resCellType);
        ManagedExpVal managedExpVal = new ManagedExpVal();
        
        managedExpVal = (ManagedExpVal) MarshalUtils.UnMarshalIntPtrToObject(ptrToExpVal, typeof(ManagedExpVal));

        ExpVal resultExpVal;
        // The ManagedExpVal created above is replaced by the unmarshalled record, so only the
        // converted value is used from here on.
        ConvertManagedExpValToExpVal(managedExpVal, out resultExpVal);

        //Handling dotNet variables
        if (resultExpVal.Attr == StorageAttribute.DOTNET)
        {
            int[] intValue = new int[1];
            int expression = 0;

            // For a .NET value, the first four bytes of the native data buffer hold the
            // member-info key. They must be read before the buffer is freed further down.
            Marshal.Copy(managedExpVal.data, intValue, 0, 1);
            expression = intValue[0];

            // The object is stored under the runtime context's fixed result slot, so each .NET
            // result overwrites the previous one in that slot. The returned string is a .NET blob
            // prefix that refers to that slot, not the object itself.
            var storageIdx = ((RuntimeContext)Manager.GetCurrentRuntimeContext()).ObjectsCollectionkeyResultDNExp;
            //Releasing the older dnObjectsCollectionEntryKey from DNManager
            DNManager.UpdateDNObject(storageIdx, expression, true);
            resultExpVal.StrVal = BlobType.createDotNetBlobPrefix(storageIdx);

            // A key of zero or less has no member-info entry, so there is nothing to remove.
            if (expression > 0)
            {
                DNManager.RemoveDNMemberInfoCollectionEntry(expression);
            }
        }
        // When a boolean is requested but the core returns a number, the number is turned into a
        // boolean. For example, 5 gives true, while 0 or a null value gives false.
        if ((resultExpVal.Attr == StorageAttribute.NUMERIC) && (resType == StorageAttribute.BOOLEAN))
        {
              resultExpVal.Attr = resType;
              resultExpVal.BoolVal = !resultExpVal.IsNull && !resultExpVal.MgNumVal.num_is_zero();
        }

        // Both frees must come after every read of managedExpVal.data above. The data buffer goes
        // back to the executor, and the record pointer is freed through MarshalUtils.
        RTEmanager.CoreExecutor.FreeUnmanagedIntPtr(managedExpVal.data);
        MarshalUtils.FreeIntPtr(ptrToExpVal);
        if (!resultExpVal.IsNull)
            retVal = resultExpVal.ToMgVal();

        return retVal;
    }

    /// <summary>
    /// Reads item itmIdx of the current context through the native executor and returns it as an
    /// ExpVal. Unlike EvaluateCoreExpression, a .NET value is not stored in a slot.
    /// </summary>
    protected override ExpVal GetItemVal(int itmIdx)
    {
        ManagedExpVal managedExpVal = new ManagedExpVal();

        IntPtr ptrToExpVal = RTEmanager.CoreExecutor.GetItemVal(Manager.GetCurrentContextID(), itmIdx);
        managedExpVal = (ManagedExpVal)MarshalUtils.UnMarshalIntPtrToObject(ptrToExpVal, typeof(ManagedExpVal));

        unipaas.management.exp.GuiExpressionEvaluator.ExpVal resultExpVal = null;
        ConvertManagedExpValToExpVal(managedExpVal, out resultExpVal);

        //Handling dotNet variables
        if (resultExpVal.Attr == StorageAttribute.DOTNET)
        {
            // The conversion has already resolved DnMemberInfo from this key, so the member-info
            // entry can be removed without losing the value held in resultExpVal.
            int[] intValue = new int[1];
            int expression = 0;

            Marshal.Copy(managedExpVal.data, intValue, 0, 1);
            expression = intValue[0];

            if (expression > 0)
            {
                DNManager.RemoveDNMemberInfoCollectionEntry(expression);
            }
        }

        RTEmanager.CoreExecutor.FreeUnmanagedIntPtr(managedExpVal.data);
        MarshalUtils.FreeIntPtr(ptrToExpVal);
        return resultExpVal;
    }

    /// <summary>
    /// Passes a managed object to native item itmIdx. The object is placed in a new
    /// DNObjectsCollection entry and a member-info entry is built on top of it. The native side
    /// receives only the member key. Both entries are then removed in the reverse order of their
    /// creation. The native call must come before the removals, because the key it receives refers
    /// to them.
    /// </summary>
    protected override void SetItemVal(int itmIdx, Object valueToSet)
    {
        //Creating dnObjectsCollectionEntryKey to dnObjectsCollectionEntry object 
        int dnObjectsCollectionEntryKey = unipaas.dotnet.DNManager.getInstance().DNObjectsCollection.CreateEntry(null);
        //Adding object to dnObjectsCollectionEntry
        unipaas.dotnet.DNManager.getInstance().DNObjectsCollection.Update(dnObjectsCollectionEntryKey, valueToSet);
        //Creating dnMemberKey to dnMemberInfoCollectionEntry object
        int dnMemberKey = DNManager.CreateDNMemberInfo(dnObjectsCollectionEntryKey);
        RTEmanager.CoreExecutor.SetItemVal(Manager.GetCurrentContextID(), itmIdx, dnMemberKey);
        //Releasing dnMemberKey from DNManager
        DNManager.RemoveDNMemberInfoCollectionEntry(dnMemberKey);
        //Releasing next dnObjectsCollectionEntryKey from DNManager
        unipaas.dotnet.DNManager.getInstance().DNObjectsCollection.Remove(dnObjectsCollectionEntryKey);
    }

    #region Convert functions

    /// <summary>
    /// Conversion function: managed ExpVal to ExpVal
    /// </summary>
    internal static void ConvertManagedExpValToExpVal(ManagedExpVal managedExpVal, out ExpVal expVal)
    {
        // Builds a new ExpVal from a native record. The attribute and the null flag are always
        // copied, and the switch fills in the value for the type.
        StorageAttribute storageAttribute = StorageAttribute.NONE;
        expVal = new ExpVal();

        // attr arrives as a signed byte and is turned into a char, because StorageAttribute values
        // are character codes, the same ones EvaluateCoreExpression passes in as (char)resType.
        storageAttribute = (StorageAttribute)Convert.ToChar(managedExpVal.attr);
        expVal.Attr  = storageAttribute;

        expVal.IsNull = Convert.ToBoolean(managedExpVal.isNull);

        // DOTNET is converted even when it is null, because its data still carries a member-info
        // key. Null values of any other type keep only Attr and IsNull.
        if (storageAttribute == StorageAttribute.DOTNET || expVal.IsNull == false)
        {
            switch (storageAttribute)
            {
                case StorageAttribute.NUMERIC:
                case StorageAttribute.DATE:
                case StorageAttribute.TIME:
                    ConvertManagedDataToNumType(managedExpVal, expVal);
                    break;
                case StorageAttribute.ALPHA:
                    ConvertManagedDataToAlphaUnicode(managedExpVal, expVal, System.Text.Encoding.Default);
                    break;
                case StorageAttribute.UNICODE:
                    ConvertManagedDataToAlphaUnicode(managedExpVal, expVal, System.Text.Encoding.Unicode);
                    break;
                case StorageAttribute.BOOLEAN:
                    ConvertManagedDataToBool(managedExpVal, expVal);
                    break;
                case StorageAttribute.DOTNET:
                    ConvertManagedDataToDotnet(managedExpVal, expVal);
                    break;

                case StorageAttribute.BLOB:
                    ConvertManagedDataToBlob(managedExpVal, expVal);
                    break;

                case StorageAttribute.BLOB_VECTOR:
                    ConvertManagedDataToVector(managedExpVal, expVal);
                    break;

                default:
                    // An unknown attribute is only logged. The ExpVal comes back with its Attr and
                    // IsNull set and no value.
                    RTEmanager.CoreExecutor.WriteExceptionToLog(Manager.GetCurrentContextID(),
                        "There is no such attribute in RteExpressionEvaluator.convertManagedExpValToExpVal for attribute " + storageAttribute);
                    break;
            }
        }
    }

    // convert ManagedExpVal array to ExpVal array
    private static void ConvertManagedExpValToExpVal(ManagedExpVal[] managedExpVals, out ExpVal[] expVals)
    {
        // The output array has the same length and order as the input, so params_expVal[i] always
        // matches argument i of the native call.
        expVals = new ExpVal[managedExpVals.Length];
        for (int i = 0; i < managedExpVals.Length; i++)
        {
            ConvertManagedExpValToExpVal(managedExpVals[i], out expVals[i]);
        }
    }

    /// <summary>
    /// Turns the native bytes into a BLOB string built by BlobType. A null value or a zero length
    /// leaves StrVal null.
    /// </summary>
    private static void ConvertManagedDataToBlob(ManagedExpVal managedExpValElement, ExpVal expValElement)
    {
      expValElement.StrVal = null;
      bool isNull = Convert.ToBoolean(managedExpValElement.isNull);
      if (managedExpValElement.len != 0 && isNull == false)
      {
        Byte[] bytes = new Byte[managedExpValElement.len];
        Marshal.Copy(managedExpValElement.data, bytes, 0, managedExpValElement.len);
        // The content type character comes from the record's blobContentType and is passed to
        // BlobType together with the raw bytes.
        string mgVal = BlobType.createFromBytes(bytes, managedExpValElement.blobContentType.ToString()[0]);
        expValElement.Init(StorageAttribute.BLOB, false, mgVal);
      }
    }

    /// <summary>
    /// Decodes the native bytes with the given encoding: the system default for ALPHA and UTF-16
    /// for UNICODE. A null value leaves StrVal null, while a length of zero gives an empty string,
    /// so null and empty stay distinct.
    /// </summary>
    private static void ConvertManagedDataToAlphaUnicode(ManagedExpVal managedExpValElement, ExpVal expValElement, System.Text.Encoding encoding)
    {
        expValElement.StrVal = null;
        if (Convert.ToBoolean(managedExpValElement.isNull) == false)
        {
            if (managedExpValElement.len != 0)
            {
                Byte[] bytes = new Byte[managedExpValElement.len];
                Marshal.Copy(managedExpValElement.data, bytes, 0, managedExpValElement.len);
                expValElement.StrVal = encoding.GetString(bytes);
            } else
            {
                expValElement.StrVal = String.Empty;
            }
        }
    }

    /// <summary>
    /// Reads a four-byte key from the data buffer and looks up the member info stored under it. No
    /// null or length check is made first.
    /// </summary>
    private static void ConvertManagedDataToDotnet(ManagedExpVal managedExpValElement, ExpVal expValElement)
    {
        expValElement.DnMemberInfo = null;
        Int32[] dntemp = new Int32[1];
        Marshal.Copy(managedExpValElement.data, dntemp, 0, 1);
        expValElement.DnMemberInfo = DNMemberInfoCollection.getInstance().get(dntemp[0]);
    }

    /// <summary>
    /// Copies len bytes into a NUM_TYPE, which is the shared store for NUMERIC, DATE and TIME
    /// values. A null value leaves MgNumVal null.
    /// </summary>
    private static void ConvertManagedDataToNumType(ManagedExpVal managedExpValElement, ExpVal expValElement)
    {
        expValElement.MgNumVal = null;
        if (Convert.ToBoolean(managedExpValElement.isNull) == false)
        {
            Byte[] bytes = new Byte[managedExpValElement.len];
            Marshal.Copy(managedExpValElement.data, bytes, 0, managedExpValElement.len);

            expValElement.MgNumVal = new NUM_TYPE(Misc.ToSByteArray(bytes));
        }
    }    
   
    /// <summary>
    /// Only the first byte is used: any nonzero byte is true. A null value gives false.
    /// </summary>
    private static void ConvertManagedDataToBool(ManagedExpVal managedExpValElement, ExpVal expValElement)
    {
        expValElement.BoolVal = false;
        if (Convert.ToBoolean(managedExpValElement.isNull) == false)
        {
            Byte[] bytes = new Byte[managedExpValElement.len];
            Marshal.Copy(managedExpValElement.data, bytes, 0, managedExpValElement.len);
            expValElement.BoolVal = Convert.ToBoolean(bytes[0]);
        }
    }

    /// <summary>
    /// Conversion function: ExpVal to managed ExpVal 
    /// </summary>
    internal static int ConvertExpValToManagedExpVal(ExpVal expVal, ref ManagedExpVal managedExpVal)
    {
        // Writes expVal into a native record and returns the number of bytes its value takes, or 0
        // when there are none. The caller's attr, if set, decides the target type. When it is
        // NONE, the value's own attribute is used and stored.
        int retSize = 0;
        Byte[] byteArr =null;
        managedExpVal.isNull = Convert.ToByte(expVal.IsNull);
        StorageAttribute storageAttribute = (StorageAttribute)Convert.ToChar(managedExpVal.attr);

        if (storageAttribute == StorageAttribute.NONE)
        {
            storageAttribute = expVal.Attr;
            managedExpVal.attr = Convert.ToSByte(expVal.Attr);
        }

        switch (storageAttribute)
        {
            case StorageAttribute.NUMERIC:
            case StorageAttribute.DATE:
            case StorageAttribute.TIME:
                if (!expVal.IsNull)
                {
                    // Null values of the value-carrying types, and every BLOB_VECTOR, leave
                    // byteArr null. Nothing is written then, and the method returns 0.
                    byteArr = Misc.ToByteArray(expVal.MgNumVal.Data);
                }
                break;

            case StorageAttribute.ALPHA:
                if (!expVal.IsNull)
                {
                    byteArr = System.Text.Encoding.Default.GetBytes(expVal.StrVal);
                }
                break;

            case StorageAttribute.UNICODE:
                if (!expVal.IsNull)
                {
                    byteArr = System.Text.Encoding.Unicode.GetBytes(expVal.StrVal);
                }
                break;

            case StorageAttribute.BOOLEAN:
                if (!expVal.IsNull)
                {
                    // BitConverter gives one byte for a bool: 1 for true and 0 for false.
                    byteArr = BitConverter.GetBytes(expVal.BoolVal);
                }
                break;

            case StorageAttribute.DOTNET:
                // A new member-info entry is created for every .NET result, even a null one, and
                // its int key is written as four bytes.
                byteArr = BitConverter.GetBytes(DNMemberInfoCollection.getInstance().createEntry(expVal.DnMemberInfo));
                break;
            case StorageAttribute.BLOB:
                if (!expVal.IsNull)
                {
                    byteArr = BlobType.getBytes(expVal.StrVal);
                    // The content type is stored separately from the bytes, matching
                    // ConvertManagedDataToBlob, which reads it back.
                    managedExpVal.blobContentType = Convert.ToSByte(BlobType.getContentType(expVal.StrVal));
                }
                break;

            case StorageAttribute.BLOB_VECTOR:
                break;
            default:
                RTEmanager.CoreExecutor.WriteExceptionToLog(Manager.GetCurrentContextID(),
                        "There is no such attribute in RteExpressionEvaluator.convertResultExpValToManagedExpVal for attribute " + expVal.Attr);
                break;
        }

        if (byteArr != null)
        {
            if (byteArr.Length != 0)
            {
                // Only ALPHA and UNICODE ask the executor to allocate a buffer, and only when the
                // record has none (len 0). Other types must arrive with a buffer that is already
                // large enough.
                if (managedExpVal.len == 0)
                {
                    if (storageAttribute == StorageAttribute.ALPHA || storageAttribute == StorageAttribute.UNICODE)
                    {
                        RTEmanager.CoreExecutor.MemAllocForExpResult(Manager.GetCurrentContextID(), ref managedExpVal, byteArr.Length);
                    }
                }
            }
                
            // Bytes are copied only when they fit, and len is then reduced to the actual size. For
            // example, with len 8, UNICODE "abc" gives 6 bytes, which are written, and len becomes
            // 6. "abcde" gives 10 bytes: nothing is written, len stays 8, and 10 is still
            // returned.
            if (byteArr.Length <= managedExpVal.len)
            {
                for (int i = 0; i < byteArr.Length; i++)
                {
                    Marshal.WriteByte(managedExpVal.data, i, byteArr[i]);
                }
                managedExpVal.len = byteArr.Length;
            }
            retSize = byteArr.Length;
        }
        return retSize;  
    }
    #endregion
    #region new expression evaluator

    /// <summary>
    /// Converts the native arguments, runs the .NET operation chosen by opcode into resVal, and
    /// writes resVal into resManagedVal. Arguments are read by position, so the native side must
    /// supply at least as many values as each case indexes.
    /// </summary>
    internal void EvaluateDotNetOperation(int opcode, ManagedExpVal[] managedExpVals, ref ManagedExpVal resManagedVal)
    {

        ExpVal resVal = new ExpVal();
        try
        {
            ExpVal[] expVals;
            ConvertManagedExpValToExpVal(managedExpVals, out expVals);
            switch (opcode)
            {
                case OpCode.OP_DNMEMBER:
                    eval_op_dn_member(resVal, expVals[0], expVals[1], expVals[2]);
                    break;
                case OpCode.OP_DN_STATIC_MEMBER: // operand string
                    eval_op_dn_static_member(resVal, expVals[0], expVals[1], expVals[2]);
                    break;
                case OpCode.OP_DNMETHOD: // operand int
                    eval_op_dn_method(resVal, expVals);
                    break;
                case OpCode.OP_DN_STATIC_METHOD: // operand int
                    eval_op_dn_static_method(resVal, expVals);
                    break;
                case OpCode.OP_DNCTOR: // operand int
                    eval_op_dn_ctor(resVal, expVals);
                    break;
                case OpCode.OP_DN_ARR_CTOR: // operands n items -1 = n
                    eval_op_dn_array_ctor(resVal, expVals);
                    break;
                case OpCode.OP_DN_ARR_MEM: // operand string
                    eval_op_dn_array_element(resVal, expVals);
                    break;
                case OpCode.OP_DN_INDEXER: // operand string
                    eval_op_dn_indexer(resVal, expVals);
                    break;
                case OpCode.OP_DNPROPERTY_GET: //operand string
                    eval_op_dn_prop_get(resVal, expVals[0], expVals[1], expVals[2]);
                    break;
                case OpCode.OP_DN_STATIC_PROPERTY: // operand string
                    eval_op_dn_static_prop_get(resVal, expVals[0], expVals[1], expVals[2]);
                    break;
                case OpCode.OP_DN_ENUM: // operand string
                    eval_op_dn_enum(resVal, expVals[0], expVals[1]);
                    break;
                case OpCode.OP_DN_CAST: // operand int
                    eval_op_dn_cast(resVal, expVals[0], expVals[1]);
                    break;
                case OpCode.OP_DN_SET:// operand string
                    eval_op_dn_set(resVal, expVals[0], expVals[1]);
                    break;
                case OpCode.OP_DATAVIEW_TO_DNDATATABLE:
                    eval_op_dataview_to_dn_datatable(resVal, expVals[0], expVals[1], expVals[2]);
                    break;
                case OpCode.OP_DN_TYPE:
                    eval_op_dntype(resVal, expVals[0], expVals[1]);
                    break;
                case OpCode.OP_DN_EXCEPTION:
                    eval_op_dn_exception(resVal);
                    break;
                case OpCode.OP_DN_EXCEPTION_OCCURED:
                    eval_op_dn_exception_occured(resVal);
                    break;
                default:

                    // An unknown opcode is only logged. The empty resVal is still converted into
                    // the result.
                    RTEmanager.CoreExecutor.WriteExceptionToLog(ExpTask.ContextID, "There is no such opcode in RteExpressionEvaluator.eval_op_dnMethods for opcode " + opcode);
                    break;
            }

            ConvertExpValToManagedExpVal(resVal, ref resManagedVal);
        }
        catch (Exception mgexp)
        {
            // Only DNException reaches the caller. Any other exception is dropped, and
            // resManagedVal keeps whatever it held before.
            if (mgexp is unipaas.dotnet.DNException)
            {
                throw mgexp;
            }
        }
    }
    /// <summary>
    /// Converts a native value to the type already set in DesManagedExpVal.attr and writes it
    /// there. Returns the byte count from ConvertExpValToManagedExpVal, or 0 if any step throws.
    /// </summary>
    internal int ConvertExpVal(ManagedExpVal SrcManagedExpVal, ref ManagedExpVal DesManagedExpVal, TaskBase currTask)
    {
        int size = 0;
        // ExpTask is set first because the conversion may need the current task, for example its
        // context for logging and translation.
        ExpTask = currTask;

        try
        {
            ExpVal expValToConvert;
            ConvertManagedExpValToExpVal(SrcManagedExpVal, out expValToConvert);
            StorageAttribute dataCellAttribute = (StorageAttribute)Convert.ToChar(DesManagedExpVal.attr);
            // This copies the reference, not the value, so the conversion below changes
            // expValToConvert in place.
            ExpVal dataCellTypeExpVal = expValToConvert;
            ConvertExpVal(dataCellTypeExpVal, dataCellAttribute);
            size = ConvertExpValToManagedExpVal(dataCellTypeExpVal, ref DesManagedExpVal);
        }
        catch (Exception)
        {
        }
        return size;
    }
    /// <summary>
    /// Evaluating opcode
    /// </summary>
    /// <param name="currTask"></param>
    /// <param name="opcode"></param>
    /// <param name="managedExpVals"></param>
    /// <param name="resultVal"></param>
    internal int EvaluateOpcode(TaskBase currTask, int opcode, ManagedExpVal[] managedExpVals, ref ManagedExpVal resultVal)
    {

        // Every eval_op method and the logging calls use ExpTask.ContextID, so the task has to be
        // set before either path runs.
        ExpTask = currTask;
        int size = 0;
        if (DotnetOpcode(opcode))
        {
            // The .NET path returns no size, so EvaluateOpcode returns 0 for every .NET opcode.
            EvaluateDotNetOperation(opcode, managedExpVals, ref resultVal);
        }
        else
        {
            size = EvaluateNonDotnetOperation(opcode, managedExpVals, ref resultVal);
        }
        return size;
    }

    /// <summary>
    /// Holds exactly the same opcode set as the switch in EvaluateDotNetOperation. An opcode added
    /// to one list but not the other would go to the wrong evaluator or be logged as unknown.
    /// </summary>
    internal bool DotnetOpcode(int opcode)
    {
        bool isDotNetOpcode = false;
        switch (opcode)
        {
            case OpCode.OP_DNMEMBER:
            case OpCode.OP_DN_STATIC_MEMBER: // operand string
            case OpCode.OP_DNMETHOD: // operand int
            case OpCode.OP_DN_STATIC_METHOD: // operand int
            case OpCode.OP_DNCTOR: // operand int
            case OpCode.OP_DN_ARR_CTOR: // operands n items -1 = n
            case OpCode.OP_DN_ARR_MEM: // operand string
            case OpCode.OP_DN_INDEXER: // operand string
            case OpCode.OP_DNPROPERTY_GET: //operand string
            case OpCode.OP_DN_STATIC_PROPERTY: // operand string
            case OpCode.OP_DN_ENUM: // operand string
            case OpCode.OP_DN_CAST: // operand int
            case OpCode.OP_DN_SET:// operand string
            case OpCode.OP_DN_TYPE:
            case OpCode.OP_DN_EXCEPTION:
            case OpCode.OP_DN_EXCEPTION_OCCURED:
            case OpCode.OP_DATAVIEW_TO_DNDATATABLE:
                isDotNetOpcode = true;
                break;
            default:
                break;
        }
        return isDotNetOpcode;
    }

    protected override bool IsParallel(TaskBase task)
    {
        // The parallel flag comes from the runtime context of the task's own context, not from the
        // current one.
        return ContextsManager.GetRuntimeContext(task.ContextID).IsParallel;
    }

    // returns no operand opcode
    internal int EvaluateNonDotnetOperation(int opcode, ManagedExpVal[] managedExpVals, ref ManagedExpVal resManagedVal)
    {
        // Handles the GUI, dialog, browser, drag-and-drop and control-size opcodes. Any exception
        // is logged with its message, and the method then returns 0 without filling in
        // resManagedVal.
        int size = 0;
        ExpVal resVal = new ExpVal();

        try
        {
            ExpVal[] params_expVal;
            ConvertManagedExpValToExpVal(managedExpVals, out params_expVal);
            switch (opcode)
            {
                // custom client controls
                case OpCode.OP_FORMHANDLE:
                    eval_op_formhandle(resVal, params_expVal[0]);
                    break;
                // The four opcodes share one handler, which receives the opcode so it can tell
                // them apart.
                case 189:
                case 190:
                case 191:
                case 192:
                    eval_op_lastclick(resVal, opcode);
                    break;
                case OpCode.OP_GET_CTRLHANDLE:
                    eval_op_ctrlhandle(resVal, params_expVal[0]);
                    break;
                case OpCode.OP_CTRL_NAME:
                    eval_op_ctrl_name(resVal);
                    break;
                case OpCode.OP_WIN_BOX:
                    eval_op_win_box(resVal, params_expVal[0], params_expVal[1]);
                    break;
                // These three opcodes go to SetWindowState, and the result is always typed as
                // BOOLEAN.
                case 193:
                case 194:
                case 195:
                    resVal.BoolVal = SetWindowState(opcode);
                    resVal.Attr = StorageAttribute.BOOLEAN;
                    break;
                // resource files
                case OpCode.OP_IMAGE:
                    eval_op_reloadImage(params_expVal[0], resVal);
                    break;

                case OpCode.OP_STATUS_BAR_SET:
                    eval_op_statusbar_set_text(resVal, params_expVal[0]);
                    break;
                case OpCode.OP_SET_CRSR:
                    eval_op_setcrsr(resVal, params_expVal[0]);
                    break;
                // Browser
                case OpCode.OP_BROWSER_GET_CONTENT:
                    eval_op_browserGetContent(resVal, params_expVal[0]);
                    break;
                case OpCode.OP_BROWSER_SET_CONTENT:
                    eval_op_browserSetContent(resVal, params_expVal[0], params_expVal[1]);
                    break;
                case OpCode.OP_BROWSER_EXECUTE:
                    // The whole argument array is passed in, because the number of arguments
                    // changes which optional argument is present.
                    eval_op_browserExecute(params_expVal, resVal, params_expVal[0]);
                    break;

                // Specials            
                case OpCode.OP_LAST_PARKED:
                    eval_op_last_parked(resVal, params_expVal[0]);
                    break;
                case OpCode.OP_CARET_POS_GET:
                    eval_op_caretPosGet(resVal);
                    break;
                case OpCode.OP_TEXT_MARKED:
                    eval_op_markText(params_expVal[0], params_expVal[1], resVal);
                    break;
                case OpCode.OP_TEXT_MARKED_GET:
                    eval_op_markedTextGet(resVal);
                    break;
                case OpCode.OP_TEXT_MARKED_SET:
                    eval_op_markedTextSet(params_expVal[0], resVal);
                    break;
                case OpCode.OP_EDITGET:
                    eval_op_editget(resVal);
                    break;
                case OpCode.OP_EDITSET:
                    eval_op_editset(params_expVal[0], resVal);
                    break;
                case OpCode.OP_FORM_STATE_CLEAR:
                    eval_op_formStateClear(params_expVal[0], resVal);
                    break;

                case OpCode.OP_GOTO_CTRL:
                    eval_op_gotoCtrl(params_expVal[0], params_expVal[1], params_expVal[2], resVal);
                    break;
                case OpCode.OP_FILEOPEN_DLG:
                    eval_op_fileopen_dlg(params_expVal[0], params_expVal[1], resVal);
                    break;
                // This numeric opcode takes five arguments and uses the longer fileopen_dlg
                // overload.
                case 696:
                    eval_op_fileopen_dlg(resVal, params_expVal[0], params_expVal[1], params_expVal[2], params_expVal[3], params_expVal[4]);
                    break;
                case OpCode.OP_FOLDERDIR_DLG:
                    eval_op_client_dir_dlg(params_expVal[0], params_expVal[1], params_expVal[2], resVal);
                    break;
                case OpCode.OP_SET_WINDOW_FOCUS:
                    eval_op_setwindow_focus(params_expVal[0], resVal);
                    break;

                // Chinese input method
                case OpCode.OP_ZIME_READ:
                    eval_op_zimeread(resVal);
                    break;

                // misc
                case OpCode.OP_WIN_HELP:
                    eval_op_win_help(params_expVal[0], params_expVal[1], params_expVal[2], resVal); break;
                case OpCode.OP_PIX_UNIT_CONVERT:
                    eval_op_PixelsToFormUnits(params_expVal[0], params_expVal[1], resVal); break;
                case OpCode.OP_UNIT_PIX_CONVERT:
                    eval_op_FormUnitsToPixels(params_expVal[0], params_expVal[1], resVal); break;
                case OpCode.OP_COLOR_SET:
                    eval_op_ColorSet(params_expVal[0], params_expVal[1], params_expVal[2], resVal); break;
                case OpCode.OP_FONT_SET:
                    eval_op_FontSet(params_expVal[0], params_expVal[1], params_expVal[2], params_expVal[3], params_expVal[4], params_expVal[5], params_expVal[6], params_expVal[7], params_expVal[8], resVal); break;
                case OpCode.OP_CTRLS_RETAIN_CLEAR:
                    eval_op_ControlsPersistencyClear(params_expVal[0], params_expVal[1], resVal); break;

                case OpCode.OP_DRAG_SET_DATA:
                    // The third argument is optional. When the native side sends only two, null is
                    // passed in its place.
                    GuiExpressionEvaluator.eval_op_DragSetData(resVal, params_expVal[0], params_expVal[1], params_expVal.Length > 2 ? params_expVal[2] : null);
                    break;
                case OpCode.OP_DRAG_SET_CURSOR:
                    // The cursor argument is a logical name, so it is translated in the task's
                    // context before it is used.
                    params_expVal[1].StrVal = RTEmanager.CoreExecutor.TranslateLogicalName(ExpTask.ContextID, params_expVal[1].StrVal);
                    GuiExpressionEvaluator.eval_op_DragSetCursor(resVal, params_expVal[0], params_expVal[1]);
                    break;
                case OpCode.OP_DROP_FORMAT:
                    GuiExpressionEvaluator.eval_op_DropFormat(resVal, params_expVal[0], params_expVal.Length > 1 ? params_expVal[1] : null);
                    break;
                case OpCode.OP_DROP_GET_DATA:
                    GuiExpressionEvaluator.eval_op_DropGetData(resVal, params_expVal[0], params_expVal.Length > 1 ? params_expVal[1] : null);
                    break;
                case OpCode.OP_DROP_MOUSE_X:
                    eval_op_GetDropMouseX(resVal);
                    break;
                case OpCode.OP_DROP_MOUSE_Y:
                    eval_op_GetDropMouseY(resVal);
                    break;

                //size
                case OpCode.OP_CTRL_CLIENT_HEIGHT:
                case OpCode.OP_CTRL_CLIENT_WIDTH:
                case OpCode.OP_CTRL_HEIGHT:
                case OpCode.OP_CTRL_WIDTH:
                case OpCode.OP_CTRL_X:
                case OpCode.OP_CTRL_Y:
                    // The six size and position opcodes share one handler, which uses the opcode
                    // to pick the measurement.
                    GetCtrlSize(resVal, params_expVal[0], params_expVal[1], opcode);
                    break;
                case OpCode.OP_FILESAVE_DLG:
                    eval_op_filesave_dlg(resVal, params_expVal[0], params_expVal[1], params_expVal[2], params_expVal[3], params_expVal[4]);
                    break;
                default:
                    RTEmanager.CoreExecutor.WriteExceptionToLog(ExpTask.ContextID, "There is no such opcode in RteExpressionEvaluator.eval_op_dnMethods for opcode " + opcode);
                    break;
            }

            // convert the result expression value to a managed expression value
            size = ConvertExpValToManagedExpVal(resVal, ref resManagedVal);
        }
        catch (System.Exception mgexp)
        {
            RTEmanager.CoreExecutor.WriteExceptionToLog(ExpTask.ContextID, "Exception while evaluating : " + opcode + "\n--->" + mgexp.Message);
        }

        return size;
    }

    #region eval_op_NonDotnet
    // Specials  
    private void eval_op_reloadImage(ExpVal fileNameVal, ExpVal resVal)
    {
      // Passes the file name string on to ReloadImage, which fills in resVal.
      ReloadImage(fileNameVal.StrVal, resVal);
    }
    /// <summary>
    /// The arguments are read by fixed index: 0 is the browser control, 1 the method name and 2 the
    /// arguments. reverseOrderExpVals keeps the same order as expValParams.
    /// </summary>
    protected void eval_op_browserExecute(ExpVal[] expValParams, ExpVal resVal, ExpVal nArgsExpVal)
    {
        int maxItems = expValParams.Length;
        ExpVal[] reverseOrderExpVals = new ExpVal[maxItems];

        for (int i = maxItems - 1; i >= 0; i--)
        {
            reverseOrderExpVals[i] = expValParams[i];
        }

        ExpVal browserCtrlExpVal = expValParams[0];
        ExpVal methodNameExpVal = reverseOrderExpVals[1];
        ExpVal argsExpVal = reverseOrderExpVals[2];
        // The method type is "JScript" unless exactly four arguments arrive, in which case
        // argument 3 supplies it.
        string methodType = "JScript";

        if (maxItems == 4)
        {
            methodType = reverseOrderExpVals[3].StrVal;
        }

        eval_op_browserExecute_DO(resVal, browserCtrlExpVal, methodNameExpVal, argsExpVal, methodType);
    }

    internal void eval_op_fileopen_dlg(ExpVal initialFileType, ExpVal group, ExpVal resVal)
    {
        // get parameters.
        string initialFileTypeStr = exp_build_string(initialFileType);
        // Shows an Open dialog. The filter comes from initialFileType, and the starting folder and
        // file come from the group value. The result is always ALPHA, with an empty string when
        // the dialog returns null.
        StringBuilder initialfileTypeSb = new StringBuilder(initialFileTypeStr);
        string fileName = group.StrVal;
        string initialFilePath, file;

        int pos = 0;

        // Native strings separate filter parts with '\0'. They are changed to '|' in both the
        // filter and the file name.
        initialfileTypeSb = initialfileTypeSb.Replace('\0', '|');
        fileName = fileName.Replace('\0', '|');
        fileName = Translate(fileName);

        //remove spaces from end of string
        fileName = fileName.TrimEnd(' ');
        // Splits at the last backslash. For example, "C:\data\report.txt" gives the path
        // "C:\data\" and the file "report.txt". A name with no backslash has an empty path.
        pos = fileName.LastIndexOf('\\');
        if (pos >= 0) 	// there is a path
        {
            pos++;
            initialFilePath = fileName.Substring(0, pos);
            file = fileName.Substring(pos, fileName.Length - pos);
        }
        else
        {
            initialFilePath = "";
            file = fileName;
        }

        if (!string.IsNullOrEmpty(file))
        {
            // Despite its name, the flag is true when a '|' is needed. For example, "Text|*.txt"
            // and "report.txt" become "Text|*.txt|report.txt", but if the filter already ends with
            // '|' the file is appended directly.
            bool initialFileTypeEndsWithPipeSeperator = !initialfileTypeSb.ToString().EndsWith("|") && !file.StartsWith("|");
            initialfileTypeSb.Append(initialFileTypeEndsWithPipeSeperator ? "|" + file : file);
        }

        var result = Commands.fileOpenDialogBox("Open", initialFilePath, "", initialfileTypeSb.ToString(), false, false);

        resVal.Attr = StorageAttribute.ALPHA;
        resVal.StrVal = result == null ? "" : result;
    }

    protected override ITask GetLastFocusedTask()
    {
      return RTEmanager.TasksManager.LastFocusedTask;
    }

    protected override List<MgFormBase> GetTopMostForms(long contextID)
    {
      return RTEmanager.TasksManager.GetTopMostForms(contextID);
    }

    /// <summary>
    /// Queues a focus action for ctrl and returns true. It returns false for a null or hidden
    /// control, a subform with no form, or a row that cannot be used.
    /// </summary>
    protected override bool HandleControlGoto(ITask ctrlTask, MgControlBase ctrl, int rowNo)
    {
      TaskBase evalTask = (TaskBase) ctrlTask;

      if (ctrl != null && ctrl.isVisible())
      {
        if ((ctrl).isSubform())
        {
          // if it is a subform - goto the next control in the form
          if (ctrl.GetSubformMgForm() != null)
          {
            // For a subform, the action goes to the subform's own task with control index -1 and
            // no row.
            MgFormBase subfromMgForm = ctrl.GetSubformMgForm();

            //Mark the event opcode  which a new control gets into focus.
            RTEmanager.CoreExecutor.AddAction(subfromMgForm.getTask().ContextID,
              subfromMgForm.getTask().getTaskTag(), -1,
              245, 0, 0, 0, true, false, RaisedBy.PROGRAM_GOTO, false);
          }
          else
            return false;
        }
        else
        {
          // set the form display line
          int rowIndex = evalTask.getForm().DisplayLine;
          // rowNo counts from 1, and only positive values change the row. For example, rowNo 3
          // gives rowIndex 2. With rowNo 0, the form's current display line stays.
          if (ctrl.IsRepeatable && rowNo > 0)
          {
            MgControlBase parent = (MgControlBase)ctrl.getParent();
            if (parent != null && (parent).isTableControl() == false)
              return false;

            rowIndex = rowNo - 1;
            // A repeatable control outside a table control is refused. So is a row index above the
            // page's row count, or a row the form reports as invalid.
            if (rowIndex > evalTask.getForm().getRowsInPage())
              return false;

            // in case of an invalid row, don't make 'goto'
            if (evalTask.getForm().IsValidRow(rowIndex) == false) return false;
          }

          //Mark the event opcode  which a new control gets into focus.
          RTEmanager.CoreExecutor.AddAction(evalTask.ContextID, evalTask.getTaskTag(), ctrl.getDitIdx(),
            242, (ctrl).isChoiceControl() ? -1 : 0, rowIndex, 0, false,
            ctrl.GetComputedBooleanProperty(PropInterface.PROP_TYPE_EDITABLE, true), RaisedBy.PROGRAM_GOTO, false);
        }
        return true;
      }
      return false;
    }

    protected override string Translate(string name)
    {
      // Logical names are resolved through the native executor in the context of the task being
      // evaluated.
      return RTEmanager.CoreExecutor.TranslateLogicalName(ExpTask.ContextID, name);
    }

    protected override void EditGet(MgControlBase ctrl, ref ExpVal resVal)
    {
      // For choice controls and check boxes, the value comes from the task's field data rather
      // than the control's text. It is stored with the control's data type, and the field's null
      // flag is kept.
      if ((ctrl).isChoiceControl() || (ctrl).isCheckBox())
      {
        //For Choice control take the Datacell value rather than BackgroundText
        string dataViewStrValue = null;
        bool isNull = false;
        Field ctrlField = ctrl.getField();
        ctrlField.getTask().getFieldValue(ctrlField, ref dataViewStrValue, ref isNull);
        SetVal(resVal, ctrl.DataType, dataViewStrValue, null);
        resVal.IsNull = isNull;
      }
      else
      {
        // All other controls return their validated value through GetValidatedMgValue.
        GetValidatedMgValue(ctrl, ref resVal);
      }
    }
    #endregion
    #endregion
  }
}
