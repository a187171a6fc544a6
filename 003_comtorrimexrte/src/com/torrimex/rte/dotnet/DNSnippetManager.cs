/*
 * Loads snippet assemblies from native memory into ReflectionServices, runs a named method on the
 * "Snippet" type of such an assembly, and removes them again. Before a call, native expression
 * values are unmarshalled and turned into method arguments. After the call, the return value and
 * any replaced by-ref arguments are stored in the DNManager object collection, and their entry
 * numbers go back to native code as an int array. The static name list is filled by LoadAssembly
 * and emptied by RemoveDNSnippetAssemblies.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

using com.torrimex.unipaas;
using com.torrimex.unipaas.dotnet;
using com.torrimex.unipaas.util;
using com.torrimex.unipaas.management.exp;
using com.torrimex.rte.util;
using com.torrimex.rte.exp;
using Manager = com.torrimex.unipaas.Manager;
using com.torrimex.util;

namespace com.torrimex.rte.dotnet
{
    internal class DNSnippetManager
    {
        /// <summary>
        /// Each name loaded through LoadAssembly, held once, so RemoveDNSnippetAssemblies knows
        /// what to remove.
        /// </summary>
        private static List<string> dnSnippetAssemblies = new List<string>();
        private static readonly object assemblyAddLock = new object();
        
        internal static bool IsAssemblyLoaded(string assemblyName)
        {
          return ReflectionServices.ContainsAssembly(assemblyName); 
        }

        /// <summary>
        /// contentLength must match the native buffer's size. The bytes are copied into a managed
        /// array, and only that array is passed on.
        /// </summary>
        internal static void LoadAssembly(string assemblyName, IntPtr ptrAssemblyContents, int contentLength, bool isGuiThreadExecution)
        {
            byte[] assemblyContents = new byte[contentLength];
            // Copies all contentLength bytes of the assembly image.
            Marshal.Copy(ptrAssemblyContents, assemblyContents, 0, contentLength);
            ReflectionServices.AddAssembly(assemblyName, assemblyContents, isGuiThreadExecution);

            // The lock stops concurrent loads from adding a name twice. Loading a name again still
            // reaches AddAssembly but leaves the list unchanged.
            lock (assemblyAddLock)
            {
                if (!dnSnippetAssemblies.Contains(assemblyName))
                {
                    dnSnippetAssemblies.Add(assemblyName);
                }
            }
        }    

        /// <summary>
        /// Returns expValsCount + 1 ints: slot 0 holds the return value's entry and slot i the
        /// entry of argument i-1 when it is by-ref and was replaced. For example, a non-void method
        /// called with 2 values that replaces its by-ref second argument gives {result entry, 0,
        /// new-value entry}. Unset slots stay 0.
        /// </summary>
        internal static IntPtr ExecuteDotNetSnippet(string assemblyName, string methodName, ref IntPtr expValsPtr, int expValsCount)
        {
            MemberInfo memberInfo = null;
            MethodInfo methodInfo = null;

            System.Array dnObjectCountArray = null;
            int assemblyHashCode, dnObjectCollectionEntry;

            try
            {
                SharedTypes_Managed.ManagedExpVal[] managedExpVals = new SharedTypes_Managed.ManagedExpVal[expValsCount];
                MarshalUtils.UnMarshalToArray(expValsPtr, managedExpVals);
                
                assemblyHashCode = ReflectionServices.GetHashCode(assemblyName);
                memberInfo = ReflectionServices.GetMemeberInfo(ReflectionServices.GetType(assemblyHashCode, "Snippet"), methodName, true);
                if (memberInfo is MethodInfo)
                    methodInfo = (MethodInfo)memberInfo;

                ParameterInfo[] paramInfos = ReflectionServices.GetParameters(methodInfo);

                object[] parameters = CreateSnippetArguments(managedExpVals, paramInfos);
                // Snapshot taken before the call. Reflection writes by-ref results back into the
                // passed array, so comparing the two afterwards shows which arguments the method
                // replaced.
                object[] actualValuesOfParameters = new object[parameters.Length];

                for (int index = 0; index < parameters.Length; ++index)
                {
                    actualValuesOfParameters[index] = parameters[index];
                }

                object retVal = ReflectionServices.InvokeSnippetMethod(assemblyHashCode, methodInfo, parameters);

                int dnObjectCountArrayLength = expValsCount + 1;
                dnObjectCountArray = System.Array.CreateInstance(typeof(int), dnObjectCountArrayLength);
                dnObjectCountArray.Initialize();

                if (methodInfo.ReturnParameter.ParameterType != typeof(void))
                {
                    dnObjectCollectionEntry = AddDotNetObjectToCollection(retVal);
                    dnObjectCountArray.SetValue(dnObjectCollectionEntry, 0);
                }

                // Slot parameterIndex maps to argument parameterIndex - 1 because slot 0 is the
                // return value. A by-ref argument is stored only if it is no longer equal to the
                // value passed in.
                for (int parameterIndex = 1; parameterIndex < dnObjectCountArrayLength; ++parameterIndex)
                {
                    if (paramInfos[parameterIndex - 1].ParameterType.IsByRef)
                    {
                        if ((actualValuesOfParameters[parameterIndex - 1] != null || parameters[parameterIndex - 1] != null)
                            && !Equals(actualValuesOfParameters[parameterIndex - 1],parameters[parameterIndex - 1]))
                        {
                            dnObjectCollectionEntry = AddDotNetObjectToCollection(parameters[parameterIndex - 1]);
                            dnObjectCountArray.SetValue(dnObjectCollectionEntry, parameterIndex);
                        }
                    }
                }
            }
            catch (Exception error)
            {
                DNException rteException = Manager.GetCurrentRuntimeContext().DNException;
                rteException.set(error);
                RTEmanager.CoreExecutor.WriteExceptionToLog(Manager.GetCurrentContextID(), error.Message);
                throw rteException;
            }
            return MarshalUtils.MarshalToIntPtr(dnObjectCountArray);
      }

        /// <summary>
        /// A value flagged isNull == 1 leaves its argument null. DOTNET values pass their held
        /// object through; the others go through their string form and DNConvert to the matching
        /// parameter's type. So paramInfos needs at least as many entries as managedExpVals.
        /// </summary>
        private static object[] CreateSnippetArguments(SharedTypes_Managed.ManagedExpVal[] managedExpVals, ParameterInfo[] paramInfos)
        {
            GuiExpressionEvaluator.ExpVal expVal = null;
            string mgVal = String.Empty;
            int mExpValsLength = managedExpVals.Length;
            object[] parameters = new object[mExpValsLength];

            for (int i = 0; i < mExpValsLength; ++i)
            {
                if (managedExpVals[i].isNull != 1)
                {                
                    RteExpressionEvaluator.ConvertManagedExpValToExpVal(managedExpVals[i], out expVal);
                    if (expVal.Attr == StorageAttribute.DOTNET)
                    {
                        parameters[i] = expVal.DnMemberInfo.value;
                    }
                    else
                    {
                        mgVal = expVal.ToMgVal();
                        parameters[i] = DNConvert.convertMagicToDotNet(mgVal, expVal.Attr, ReflectionServices.GetType(paramInfos[i]));
                    }
                    expVal = null;
                }
            }
            return parameters;
        }

        /// <summary>
        /// Creates an empty entry, then stores the object in it. The entry number is what the
        /// caller writes into the result array.
        /// </summary>
        private static int AddDotNetObjectToCollection(object dnObject)
        {
            int dnObjectEntry = unipaas.dotnet.DNManager.getInstance().DNObjectsCollection.CreateEntry(null);
            unipaas.dotnet.DNManager.getInstance().DNObjectsCollection.Update(dnObjectEntry, dnObject);
            return dnObjectEntry;
        }

        /// <summary>
        /// Removes each recorded assembly by its hash code, then clears the list so a later call
        /// removes nothing more.
        /// </summary>
        internal static void RemoveDNSnippetAssemblies()
        {
            foreach (string assemblyName in dnSnippetAssemblies)
            {
                int assemblyHashCode = ReflectionServices.GetHashCode(assemblyName);
                ReflectionServices.RemoveAssembly(assemblyHashCode);
            }        
            dnSnippetAssemblies.Clear();
        }
    }
}
