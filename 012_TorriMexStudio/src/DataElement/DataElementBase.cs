using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using TorriMex.Common.Utils;

namespace TorriMex.Studio.DataElement
{
	[Serializable()]
	public abstract class DataElementBase<DLLElementType> : IDataElement, INotifyPropertyChanged where DLLElementType : new()
	{
        /// <summary>
        /// Used pass data from type DataElementBase to type DLLElementType
        /// </summary>
        /// <param name="dllElement"></param>
        protected abstract void ConvertToDllElement(DLLElementType dllElement);
        /// <summary>
        /// Used to copy values to the dll loaded structure.
        /// </summary>
        /// <param name="dllElement"></param>
        protected abstract void ConvertFromDllElement(DLLElementType dllElement);
        public virtual void ConvertToDllElement(DLLElementType dllElement, object dataElementManager)
        {
            ConvertToDllElement(dllElement);
        }

        /// <summary>
        /// The returned callback forwards a new value to PropertyChangeDelegate, except while
        /// forwarding is turned off by PreventDelegateInvocation.
        /// </summary>
        protected Action<object> GetPropChgHandler(string propName)
        {
            return
                (newValue) =>
                {
                    if (handlePropChanged && PropertyChangeDelegate != null)
                    {
                        PropertyChangeDelegate(this, propName, newValue);
                    }
                };
        }

        /// <summary>
        /// Turns forwarding off until the returned object is disposed. Use it in a using block so
        /// forwarding comes back even after an exception. Calls do not nest: the first dispose
        /// turns forwarding back on.
        /// </summary>
        IDisposable PreventDelegateInvocation()
        {
            handlePropChanged = false;
            return new DisposalActionCaller(() => handlePropChanged = true);
        }

        /// <summary>
        /// The expression must name a property whose value is a ValueSetter. That setter's callback
        /// then reports changes under the property's name.
        /// </summary>
        protected void RegisterValueSetterCallback(Expression<Func<object, object>> expression)
        {
            var propInfo = LambdaExpressionsUtils.GetPropertyInfo(expression);
            var valueSetter = (ValueSetter) propInfo.GetValue(this, null);
            valueSetter.ValueSetterCallback = GetPropChgHandler(propInfo.Name);
        }

        private bool handlePropChanged = true;

        #region IDataElement Members

        /// <summary>
        /// Called after the collection is initialized
        /// </summary>
        /// <param name="dllElement"></param>
        public virtual void ConvertFromDllElement(DLLElementType dllElement, object dataElementManager)
        {
            // Loading from the native structure must not report changes back through
            // PropertyChangeDelegate.
            using (PreventDelegateInvocation())
            {
                ConvertFromDllElement(dllElement);
            }
        }

        /// <summary>
        /// Called before sending to the updating of the global if the attribute is changed
        /// or by the IsDirty property if the data has not been updated.
        /// Marshal the given structure to an IntPtr.
        /// This is called by MarshalData(DataElementManager dataElementManager)
        /// </summary>
        /// <returns></returns>
        public IntPtr MarshalData(object dataElementManager)
        {
            // Created from UmMarshaledElementType so a subclass can supply another structure type,
            // which must still cast to DLLElementType.
            DLLElementType dllElement = (DLLElementType)Activator.CreateInstance(this.UmMarshaledElementType);
            ConvertToDllElement(dllElement, dataElementManager);
            // The caller owns the returned CoTaskMem block.
            IntPtr unmanagedMemory = Marshal.AllocCoTaskMem(Marshal.SizeOf(dllElement));
            Marshal.StructureToPtr(dllElement, unmanagedMemory, false);
            return unmanagedMemory;
        }

        /// <summary>
        /// The type used to Unmarshal the dll data.
        /// </summary>
        public virtual Type UmMarshaledElementType
	    {
	        get { return typeof (DLLElementType); }
	    }

        /// <summary>
        /// Helper to allow child objects to implement their own MarshalData function to be called when Studio update the Dll structure.
        /// This is called by CreateNewStructure(DataElementManager dataElementManager)
        /// </summary>
        /// <param name="marshalledData"></param>
        public virtual void UnmarshalData(IntPtr marshalledData, object dataElementManager)
        {
            try
            {
                // marshalledData is always freed, even if conversion throws, so the caller must
                // neither use nor free it afterwards.
                DLLElementType dllElement = (DLLElementType)Marshal.PtrToStructure(marshalledData, UmMarshaledElementType);
                ConvertFromDllElement(dllElement, dataElementManager);
            }
            finally
            {
                Marshal.FreeCoTaskMem(marshalledData);
            }
        }

	    /// <summary>
        /// This is not implemented in the class since different resources has different Methods.
        /// one of the resources that uses it is MgFormDef.
        /// </summary>
        public SetDirtyDelegate SetDirtyDelegate { get; set; }
        public PropertyChangeCallback PropertyChangeDelegate { get; set; }
		#endregion

        // Implement INotifyPropertyChanged interface

        [field: NonSerialized()]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, eventArgs);
            }
        }
    }
}
