/*
 * Base for objects that each front one native DLL object, identified by Handle and typed by
 * DllObjectType, and that open, close, save and reload it through StudioDllWrapper. IsDirty tracks
 * unsaved changes: updates mark it, and a successful save or any reload clears it. The flag is
 * reported through DirtyIndicationChanged and IPersistDocData. Property edits flow through
 * ChangeItemPropertyBase, which marshals values according to the type a subclass reports and hands
 * them to HandlePropertyChanged. Native message blocks returned by the DLL are read as
 * MESSAGE_INFO and freed here.
 */
using System;
using System.Linq;
using System.Reflection;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Program;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;
using System.Runtime.InteropServices;
using log4net;
using System.ComponentModel;

using log4net.Core;
using TorriMex.Common.Utils;

namespace TorriMex.Studio.DataElement
{
    /// <summary>
    /// Subclasses supply Handle, ElementType and InitData; hash-based edit tracking comes from
    /// ElementEditHandler.
    /// </summary>
    public abstract class ElementManager : ElementEditHandler, IPersistDocData, INotifyPropertyChanged
    {
        private readonly DllObjectType dllObjectType;
        private bool isdirty;


        #region Events and Delegetes

        public event DirtyIndicationChangedDelegate DirtyIndicationChanged;
        public event RefreshEventHandler Refresh;

        #endregion

        #region C'tor
        public ElementManager(DllObjectType objectType)
        {
            dllObjectType = objectType;
        }

        #endregion

        #region Properties
        internal DllObjectType DllObjectType
        {
            get { return dllObjectType; }
        }

        /// <summary>
        /// Only subclasses can set this.
        /// </summary>
        public bool IsInitializing { get; protected set; }

        /// <summary>
        /// When false, IsDirty never changes and IsDocDataDirty always reports clean.
        /// </summary>
        public virtual bool SupportRollback
        {
            get { return true; }
        }

        /// <summary>
        /// The setter ignores assignments of the current value, so DirtyIndicationChanged fires
        /// only on a real transition: false to true once, however many edits follow.
        /// </summary>
        public virtual bool IsDirty
        {
            get
            {
                return isdirty;
            }
            set
            {
                if ((isdirty != value) && SupportRollback)
                {
                    log.LogMessage(Level.Finer, "IsDirty changes from {0} to {1}", isdirty, value);
                    isdirty = value;
                    if (DirtyIndicationChanged != null)
                    {
                        DirtyIndicationChanged(isdirty);
                    }
                }
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Opens the DLL object under Handle with this manager's object type; a failure is only
        /// logged.
        /// </summary>
        public virtual void Open()
        {
            bool returnValue = StudioDllWrapper.Instance.Open(Handle, (int)DllObjectType);
            Log.LogBooleanResult(returnValue, "Open DLL object of type {0}", DllObjectType);
        }

        public virtual void ReInitSpecificDataInDll()
        { }

        public virtual void Close()
        {
            bool returnValue = StudioDllWrapper.Instance.Close(this.Handle);
            Log.LogBooleanResult(returnValue, "Close DLL object of type {0}", DllObjectType);
        }

        /// <summary>
        /// The dirty flag is cleared only when the DLL reports a successful save.
        /// </summary>
        public virtual void Save()
        {
            bool returnValue = StudioDllWrapper.Instance.Save(this.Handle);
            Log.LogBooleanResult(returnValue, "Save DLL object of type {0}", DllObjectType);
            if (returnValue)
            {
                IsDirty = false;
            }
        }

        /// <summary>
        /// Marks the manager dirty before calling the DLL, so even a failed update leaves it dirty.
        /// The element is marshalled and passed by reference. When the DLL answers ReloadFromDll,
        /// the element is read back from that buffer so it reflects values the DLL adjusted. The
        /// message block is read as MESSAGE_INFO, a non-success message is logged, the block is
        /// freed in every case, and its code is returned.
        /// </summary>
        public StudioDllWrapper.MESSAGE_CODE UpdateElement(int dataHandle, IDataElement element)
        {
            IsDirty = true;
            IntPtr messageData;
            string formattedMessage;
            StudioDllWrapper.MESSAGE_INFO messageInfo;
            IntPtr marshalledElement = element.MarshalData(this);
            StudioDllWrapper.ReturnValue rv = StudioDllWrapper.Instance.UpdateLine(dataHandle, ref marshalledElement, out messageData);

            Log.LogBooleanResult(rv != StudioDllWrapper.ReturnValue.Error, "Update line of type {0}", element.GetType().ToString());

            switch (rv)
            {
                case StudioDllWrapper.ReturnValue.ReloadFromDll:
                    element.UnmarshalData(marshalledElement, this);
                    break;
                case StudioDllWrapper.ReturnValue.Ok:
                    break;
                case StudioDllWrapper.ReturnValue.Error:
                    break;
                default:
                    break;
            }

            try
            {
                messageInfo = (StudioDllWrapper.MESSAGE_INFO)Marshal.PtrToStructure(messageData, typeof(StudioDllWrapper.MESSAGE_INFO));
                if (messageInfo.Code != StudioDllWrapper.MESSAGE_CODE.CODE_SUCCESS)
                {
                    object[] arguments;
                    formattedMessage = MessageFormatter.GetFormattedMessage(messageInfo, out arguments);
                    if (!String.IsNullOrEmpty(formattedMessage))
                    {
                        Log.LogBooleanResult(messageInfo.Code == StudioDllWrapper.MESSAGE_CODE.CODE_SUCCESS, formattedMessage);
                    }
                }
            }
            finally
            {
                Marshal.FreeHGlobal(messageData);
            }

            return messageInfo.Code;
        }

        /// <summary>
        /// Like UpdateElement but for one property, with newValue and oldValue already marshalled
        /// by the caller. A non-success code with a non-empty formatted message is shown in an
        /// error box and logged. The message block is freed on every path, including the early
        /// return.
        /// </summary>
        public void HandlePropertyChanged(int dataHandle, IDataElement element, IntPtr newValue, IntPtr oldValue, string propName)
        {
            IsDirty = true;
            IntPtr messageData;
            StudioDllWrapper.MESSAGE_INFO messageInfo;
            string formattedMessage;
            IntPtr marshalledElement = element.MarshalData(this);
            StudioDllWrapper.Instance.HandlePropertyChanged(dataHandle, ref marshalledElement, ref newValue, ref oldValue, propName, out messageData);
            try
            {
                messageInfo = (StudioDllWrapper.MESSAGE_INFO)Marshal.PtrToStructure(messageData, typeof(StudioDllWrapper.MESSAGE_INFO));

                if (messageInfo.Code != StudioDllWrapper.MESSAGE_CODE.CODE_SUCCESS)
                {
                    object[] arguments;
                    formattedMessage = MessageFormatter.GetFormattedMessage(messageInfo, out arguments);
                    if (!String.IsNullOrEmpty(formattedMessage))
                    {
                        MgMessageBox.ErrorBox(formattedMessage);
                        Log.LogBooleanResult(messageInfo.Code == StudioDllWrapper.MESSAGE_CODE.CODE_SUCCESS, formattedMessage);
                        return;
                    }
                }
                else
                {
                    Log.LogBooleanResult(messageInfo.Code == StudioDllWrapper.MESSAGE_CODE.CODE_SUCCESS, "On Prop Changed of type {0} prop name {1}", element.GetType().ToString(), propName);
                }
            }
            finally
            {
                Marshal.FreeHGlobal(messageData);
            }
        }
        #endregion

        #region Abstract Methods

        public abstract void InitData();

        #endregion

        #region Virtual Methods

        /// <summary>
        /// Returns the type used to marshal a property, or null when the property needs no DLL
        /// notification. The base returns null, so ChangeItemPropertyBase sends nothing unless a
        /// subclass overrides this.
        /// </summary>
        internal virtual Type GetMarshalPropertyType(string property)
        {
            return null;
        }

        internal virtual void AfterChangeItemProperty(object currentItem, string property, object newValue)
        {
        }

        internal virtual void RefreshData(object oldITableElement, object extraData, bool raiseRefresh, bool clearProperties = false)
        {

        }

        /// <summary>
        /// The base returns the boxed value false.
        /// </summary>
        internal virtual object GetRefreshExtraData(object oldITableElement, string propertyName, object newValue)
        {
            return false;
        }

        /// <summary>
        /// Raise Event PropertyChanged on the Proerties
        /// </summary>
        protected void RefreshProperties()
        {
            this.OnPropertyChanged("PropList");
        }

        /// <summary>
        /// Returns true only when GetMarshalPropertyType gives a type, which means the change was
        /// sent to the DLL. currentItem must be an ITableElement for logging and an IDataElement
        /// for the DLL call. Old values are marshalled only for DataElementReference, int and
        /// Property types; for the others the DLL receives IntPtr.Zero as the old value.
        /// </summary>
        internal bool ChangeItemPropertyBase(object currentItem, string property, object newValue, object oldValue)
        {
            IntPtr marshalledNewValue = IntPtr.Zero;
            IntPtr marshalledOldValue = IntPtr.Zero;

            bool isDerived = false;
            var propertyType = this.GetMarshalPropertyType(property);
            if (propertyType != null)
            {
                isDerived = true;

                // A null old value is logged as an empty string.
                var origValue = oldValue ?? "";
                this.Log.DebugFormat("Start - item {0} change item property {1} old value {2} with new value {3}",
                        ((ITableElement)currentItem).Isn, property, origValue.ToString(), newValue.ToString());

                if (propertyType == typeof(char))
                {
                    Type originalTypeShort = newValue.GetType();
                    char theChar;
                    // Char properties may arrive as an enum or an int, and those are converted
                    // through int, so 65 becomes 'A'.
                    if (originalTypeShort.IsEnum
                        || (originalTypeShort.Name == "Int32"))
                    {
                        theChar = (char)((int)newValue);
                    }
                    else
                    {
                        theChar = (char)newValue;
                    }
                    marshalledNewValue = MarshalObject.MarshalChar(theChar);
                }
                else if (propertyType == typeof(TrueFalseExpression))
                {
                    marshalledNewValue = MarshalObject.MarshalInt(TrueFalseExpression.ConvertToDllElement((TrueFalseExpression)newValue));
                }
                else if (propertyType == typeof(MgVar))
                {
                    marshalledNewValue = MarshalObject.MarshalConvertible<StudioDllWrapper.TASK_ELEMENT_ID>((ReferencedKey)newValue);
                }
                else if (propertyType == typeof(DataElementReference))
                {
                    marshalledNewValue = MarshalObject.MarshalInt((int)newValue);

                    if (oldValue != null)
                    {
                        marshalledOldValue = MarshalObject.MarshalInt((int)oldValue);
                    }
                }
                else if (propertyType == typeof(long))
                {
                    marshalledNewValue = MarshalObject.MarshalLong((int)((long)newValue));
                }
                else if (propertyType == typeof(int))
                {
                    int marshalledValue;
                    // A boxed short cannot be unboxed straight to int, so it is unboxed as short
                    // and then widened; (short)7 becomes 7.
                    if (newValue is short)
                    {
                        marshalledValue = (short)newValue;
                    }
                    else
                    {
                        marshalledValue = (int)newValue;
                    }
                    marshalledNewValue = MarshalObject.MarshalInt(marshalledValue);

                    if (oldValue != null)
                    {
                        marshalledValue = ((int)oldValue);
                        marshalledOldValue = MarshalObject.MarshalInt(marshalledValue);
                    }

                }
                else if (propertyType == typeof(bool))
                {
                    marshalledNewValue = MarshalObject.MarshalBool((bool)newValue);
                }
                else if (propertyType == typeof(string))
                {
                    marshalledNewValue = MarshalObject.MarshalStringUni((string)newValue);
                }
                else if ((currentItem is IPropertyListContainer) && (propertyType == typeof(Property.Property)))
                {
                    // Both the new and the old Property marshal against the item's own property
                    // list.
                    var propListContainer = (IPropertyListContainer)currentItem;

                    marshalledNewValue = ((Property.Property)newValue).MarshalData(propListContainer.PropList);
                    marshalledOldValue = ((Property.Property)oldValue).MarshalData(propListContainer.PropList);
                }
                
                // GetHandle picks the DLL object, which lets subclasses route items to a different
                // handle.
                HandlePropertyChanged(GetHandle((IDataElement)currentItem), (IDataElement)currentItem, marshalledNewValue, marshalledOldValue, property);

                // Each listed type's new value is released with the helper that matches how it was
                // marshalled above.
                if (propertyType == typeof(char))
                {
                    // Free the allocated memory
                    MarshalObject.UnMarshalChar(marshalledNewValue);
                }
                else if (propertyType == typeof(int))
                {
                    MarshalObject.UnMarshalInt(marshalledNewValue);
                }
                else if (propertyType == typeof(long))
                {
                    MarshalObject.UnMarshalLong(marshalledNewValue);
                }
                else if (propertyType == typeof(string))
                {
                    MarshalObject.UnMarshalStringUni(marshalledNewValue);

                }
                else if (propertyType == typeof(bool))
                {
                    MarshalObject.UnMarshalBool(marshalledNewValue);

                }
                else if (propertyType == typeof(MgVar))
                {
                    // free DataReference
                    MarshalObject.FreeMarshaledStructure(marshalledNewValue);
                }


                this.Log.DebugFormat("End - item {0} change item property {1} old value {2} with new value {3}",
                    ((ITableElement)currentItem).Isn, property, origValue.ToString(), newValue.ToString());
            }

            return isDerived;
        }

        /// <summary>
        /// The base sends every item to this manager's own Handle.
        /// </summary>
        protected virtual int GetHandle(IDataElement item)
        {
            return Handle;
        }

        #endregion

        internal abstract Type ElementType { get; }

        public abstract int Handle { get; }

        /// <summary>
        /// Lookup hooks that find nothing in the base: the bool forms return false with a null
        /// result, and the object form returns null.
        /// </summary>
        public virtual bool GetItemDetails(int isn, out object retValue)
        {
            retValue = null;
            return false;
        }

        public virtual object GetItemDetails(object value)
        {
            return null;
        }

        public virtual bool GetItemDetailsByIdx(int idx, out object retValue)
        {
            retValue = null;
            return false;
        }

        #region IPersistDocData Members

        /// <summary>
        /// Checks if Doc data is dirty
        /// </summary>
        public virtual bool IsDocDataDirty()
        {
            // Reports dirty only when rollback is supported.
            return SupportRollback && IsDirty;
        }


        /// <summary>
        /// Saves the doc data
        /// </summary>
        public void SaveDocData(out int saveCanceled)
        {
            // Reports the save as never canceled, whatever Save's outcome.
            saveCanceled = 0;
            Save();
        }

        /// <summary>
        /// Loads dll objects data, per type of dll object.
        /// </summary>
        protected bool Reload(out System.IntPtr returnResult, bool partial = false)
        {
            // Zeroed first so the out parameter has a value before the DLL call.
            returnResult = System.IntPtr.Zero;
            return StudioDllWrapper.Instance.Reload(this.Handle, partial, out returnResult);
        }

        /// <summary>
        /// Loads dll objects data, per type of dll object. Calls Init data method which is per individual DLL and object type.
        /// </summary>
        public virtual void ReloadDocData(bool isClosing)
        {
            // A failed reload is only logged: InitData still runs and the dirty flag is still
            // cleared. The message block from Reload is freed even if InitData throws.
            IntPtr messageResult = IntPtr.Zero;
            var rv = Reload(out messageResult);

            Log.LogBooleanResult(rv, "Reload data DLL object of type {0}", DllObjectType);

            try
            {
                this.InitData();
                IsDirty = false;
            }
            finally
            {
                Marshal.FreeHGlobal(messageResult);
            }
        }
        #endregion

        /// <summary>
        /// Goes through the IsDirty setter, so it has no effect when SupportRollback is false.
        /// </summary>
        public void MarkAsDirty()
        {
            IsDirty = true;
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
        #endregion

        /// <summary>
        /// Raised only when handlers are attached.
        /// </summary>
        internal void RefreshElement()
        {
            if (Refresh != null)
            {
                Refresh();
            }
        }

        /// <summary>
        /// The base change description names only this manager's object type.
        /// </summary>
        public virtual DataChangeEventArgs GetDataChangeEventArgs()
        {
            return new CollectionDataChangeEventArgs(this.DllObjectType);
        }

        /// <summary>
        /// A subclass named TaskManager with Handle 42 prints {TaskManager: 42}.
        /// </summary>
        public override string ToString()
        {
            return "{" + GetType().Name + ": " + this.Handle.ToString() + "}";
        }

        /// <summary>
        /// IsDirty writes to this logger, while other methods use the Log property, which
        /// subclasses can override to return another logger.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
