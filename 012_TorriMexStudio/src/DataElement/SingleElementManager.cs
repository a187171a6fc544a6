/*
 * Holds one element whose data comes from the studio DLL and loads it lazily: reading Element
 * calls EnsureDataIsValid, which runs InitData once IsDataValid has been set to false. InitData
 * fetches the data through GetData and then runs SpecificInitData. UpdateLine sends the element
 * back to the DLL, reloads it if the DLL asks, logs any returned message and saves. CommitChanges
 * updates the element and saves unless the manager supports rollback.
 */
using System;
using System.Runtime.InteropServices;
using log4net;
using TorriMex.Studio.Bridge;
using TorriMex.Common.Utils;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.CheckerResults;
using TorriMex.Studio.Repositories;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Utils;
namespace TorriMex.Studio.DataElement
{
    /// <summary>
    /// Manager that handles a single entity
    /// </summary>
    public class SingleElementManager<DataElementType> : ElementManager where DataElementType : IDataElement
    {
        private readonly ILog log;

        private DataElementType element;

        public bool IsDataValid
        {
            get;
            set;
        }

        public DataElementType Element
        {
            get
            {
                EnsureDataIsValid();

                return element;
            }
            protected set
            {
                this.element = value;
            }
        }

        public bool NeedToRefreshData
        {
            get
            {
                // False while InitData runs, so reading Element from inside GetData or
                // SpecificInitData does not start a second load.
                return !IsDataValid && !IsInitializing;
            }
        }

        public virtual void EnsureDataIsValid()
        {
            if (this.NeedToRefreshData)
            {
                InitData();
                IsDataValid = true;
            }
        }

        /// <summary>
        /// Sets the flag to the given value: Invalidate(false) marks the data stale so the next
        /// Element read reloads it, and Invalidate(true) marks it current.
        /// </summary>
        public void Invalidate(bool set)
        {
            this.IsDataValid = set;
        }
        #region C'tor

        public SingleElementManager(CreateNewElementDelegate createNewElement, DllObjectType objectType, ILog log)
            : base(objectType)
        {
            // Set before the element is created, so the new element is not loaded from the DLL
            // until something invalidates it.
            IsDataValid = true;
            Element = createNewElement();
            this.log = log;
        }

        #endregion
        /// <summary>
        /// The handle representing the section in the DLL
        /// </summary>

        public override int Handle
        {
            get
            {
                // Each instance uses its hash code as its handle; GetData, Open and UpdateLine
                // pass it to the DLL.
                return this.GetHashCode();
            }
        }

        internal override Type ElementType
        {
            get { return typeof(DataElementType); }
        }

        public delegate DataElementType CreateNewElementDelegate();

        public sealed override void InitData()
        {
            // If GetData or SpecificInitData throws, IsInitializing is reset and IsDataValid is
            // not set.
            IsInitializing = true;
            try
            {
                GetData();
                SpecificInitData();
            }
            finally
            {
                IsInitializing = false;
            }
            IsDataValid = true;
        }

        public override void CommitChanges(object currentEdit)
        {
            UpdateElement(Handle, (IDataElement)currentEdit);
            if (!SupportRollback) // In case the lower handle support rollback he will call save
            {
                Save();
            }

        }

        #region external from DLL

        /// <summary>
        /// This function gets the moe data from the MG interface
        /// </summary>
        internal void GetData()
        {
            IntPtr val;
            StudioDllWrapper.Instance.GetData(Handle, out val);
            // Unmarshals into the field, not the Element property, so the getter's validity check
            // is not re-entered.
            element.UnmarshalData(val, this);
        }

        internal virtual void SpecificInitData()
        {
        }

        internal void Open(int parentHandle, int primaryIsn, DllObjectType childType)
        {
            IntPtr val;
            // Opens a child collection of the given type under parentHandle for the row
            // primaryIsn, registering it with this manager's handle.
            StudioDllWrapper.Instance.OpenChildCollection(parentHandle, this.Handle, primaryIsn, (int)childType, out val);
        }
        internal StudioDllWrapper.ReturnValue UpdateLine(DataElementType element)
        {
            IntPtr data;

            // val is passed by ref, so on ReloadFromDll the value the DLL left there is
            // unmarshalled back into the same element.
            IntPtr val = element.MarshalData(this); 
            StudioDllWrapper.ReturnValue res = StudioDllWrapper.Instance.UpdateLine(this.Handle, ref val, out data);
            switch (res)
            {
                case StudioDllWrapper.ReturnValue.ReloadFromDll:
                    element.UnmarshalData(val, this);
                    break;
                case StudioDllWrapper.ReturnValue.Ok:
                    break;
                case StudioDllWrapper.ReturnValue.Error:
                default:
                    break;
            }
            try
            {
                // data carries the message the DLL returned; it is freed in the finally block
                // whatever the read or logging does.
                StudioDllWrapper.MESSAGE_INFO messageInfo = Marshal.PtrToStructure<StudioDllWrapper.MESSAGE_INFO>(data);

                if (messageInfo.Code != StudioDllWrapper.MESSAGE_CODE.CODE_SUCCESS)
                {
                    object[] args;
                    string erroeMessage = MessageFormatter.GetFormattedMessage(messageInfo, out args);
                    if (!string.IsNullOrEmpty(erroeMessage))
                    {
                        log.LogBooleanResult(messageInfo.Code == StudioDllWrapper.MESSAGE_CODE.CODE_SUCCESS, erroeMessage);
                    }
                }
            }
            finally
            {
                Marshal.FreeHGlobal(data);
            }
            // Save runs whatever ReturnValue came back, including Error.
            this.Save();
            return res;
        }

        internal virtual void ChangeItemProperty(IDataElement currentItem, string property, object newValue, object oldValue, bool refreshData)
        {
            // AfterChangeItemProperty runs whether or not the base change altered data;
            // RefreshData runs only when it did.
            bool dataChanged = this.ChangeItemPropertyBase(currentItem, property, newValue, oldValue);
            this.AfterChangeItemProperty(currentItem, property, newValue);
            if (dataChanged)
            {
                this.RefreshData(currentItem, GetRefreshExtraData(currentItem, property, newValue), true, false);
            }
        }

        #endregion
    }
}
