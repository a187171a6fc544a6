using System;
using System.Runtime.InteropServices;
using SharedTypes_Managed;
using com.torrimex.unipaas.management.data;
using com.torrimex.util;

namespace com.torrimex.rte.exp
{
  partial class RteExpressionEvaluator
  {
    /// <summary>
    /// A vector arrives as the bytes of its blob; like a blob, an empty or null one leaves StrVal
    /// null.
    /// </summary>
    private static void ConvertManagedDataToVector(ManagedExpVal managedExpValElement, ExpVal expValElement)
    {
      expValElement.StrVal = null;
      if (managedExpValElement.len != 0 && !Convert.ToBoolean(managedExpValElement.isNull))
      {
        Byte[] bytes = new Byte[managedExpValElement.len];
        Marshal.Copy(managedExpValElement.data, bytes, 0, managedExpValElement.len);
        expValElement.Init(StorageAttribute.BLOB_VECTOR, false, BlobType.createFromBytes(bytes, managedExpValElement.blobContentType.ToString()[0]));
      }
    }
  }
}
