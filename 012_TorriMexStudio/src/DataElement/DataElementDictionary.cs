/*
 * Keyed collection that maps a line's Int32 key to its element; the base loader fills it through
 * AddNewElement using each element's own Key. ContainsKey and TryGetValue call EnsureDataIsValid
 * first, while enumeration and Remove do not. Add, Remove and UpdateValue write through to the
 * native side and then raise CollectionChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using TorriMex.Common.Utils;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Utils;
 

namespace TorriMex.Studio.DataElement
{
    public class DataElementDictionary<TValue> : DataElementCollectionBase,  INotifyCollectionChanged
        where TValue : class,IDataElement, IDictionaryElement
    {
        /// <summary>
        /// Key to element; an entry reserved by Add holds null until something stores the loaded
        /// element under that key.
        /// </summary>
        private Dictionary<Int32, TValue> dictionary = new Dictionary<Int32, TValue>();

        public DataElementDictionary(CreateNewDelegate<IDataElement> createNew,
          log4net.ILog log, object marshalingData = null)
            : base(createNew, log, marshalingData)
        {
        }

        protected override void BeforeInitData()
        {
            dictionary.Clear();
            log.Debug("Start InitData " + dictionary.GetType());
        }

        protected override void AfterInitData()
        {
            log.Debug("End InitData " + dictionary.GetType());
        }

        /// <summary>
        /// Reuses the stored element so it is updated in place, and adds a fresh one when the key
        /// is absent. Example: Add(5) reserves key 5 as null, and CreateLine(5, -1) asks for a line
        /// after 5; if the native side returns isn 9, this method runs with key 9 and stores the
        /// fetched element under 9.
        /// </summary>
        internal override void GetLine(Int32 key, Int32 insertAfterKey)
        {
            IDataElement elem = null;
            if (dictionary.ContainsKey(key))
                elem = dictionary[key];

            elem = GetDataLine(key, elem);

            dictionary[key] = (TValue)elem;
        }

        protected override void AddNewElement(IDataElement element)
        {
            Int32 key = ((IDictionaryElement)element).Key;
            dictionary[key] = (TValue)element;
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException when the key is already present, before any
        /// native call. The Add event carries an empty item list, and success is logged when the
        /// returned isn is zero or more.
        /// </summary>
        public virtual void Add(Int32 key)
        {
            dictionary.Add(key, default(TValue));
            Int32 newIsn = CreateLine(key, -1);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add,
                                                                     new List<Object>()));
            log.LogBooleanResult(newIsn >= 0, "Create dictionary line of type {0}", typeof(TValue));
        }


        /// <summary>
        /// The indexer throws KeyNotFoundException for an unknown key; nothing is refreshed first.
        /// </summary>
        public virtual Boolean Remove(Int32 key)
        {
            return DeleteLine(key, dictionary[key], null) == StudioDllWrapper.MESSAGE_CODE.CODE_SUCCESS;
        }

        public virtual Boolean ContainsKey(Int32 key)
        {
            EnsureDataIsValid();
            return dictionary.ContainsKey(key);
        }

        public virtual Boolean TryGetValue(Int32 key, out TValue val)
        {
            EnsureDataIsValid();
            return dictionary.TryGetValue(key, out val);
        }

        /// <summary>
        /// Marshals val and sends it as a native update, logging any non-empty error message, and
        /// always frees the message buffer. Replace is raised whatever the outcome, and the method
        /// returns true only when the wrapper reports Ok.
        /// </summary>
        public Boolean UpdateValue(int key, TValue val)
        {
            IntPtr messageInfo;
            IntPtr marshalledData = val.MarshalData(marshalingData);
            var answer = StudioDllWrapper.Instance.UpdateLine(Handle, ref marshalledData, out messageInfo);
            try
            {
                var messageInfoStructure = (StudioDllWrapper.MESSAGE_INFO)Marshal.PtrToStructure(messageInfo, typeof(StudioDllWrapper.MESSAGE_INFO));
                if (messageInfoStructure.Code != StudioDllWrapper.MESSAGE_CODE.CODE_SUCCESS)
                {   
                    //error
                    Object[] args;
                    string message = MessageFormatter.GetFormattedMessage(messageInfoStructure, out args);
                    if (!string.IsNullOrEmpty(message))
                    {
                        log.LogBooleanResult(messageInfoStructure.Code == StudioDllWrapper.MESSAGE_CODE.CODE_SUCCESS, message);
                    }
                }
            }
            finally
            {
                //free the messageInfo pointer
                Marshal.FreeHGlobal(messageInfo);
            }

            log.LogBooleanResult(answer != StudioDllWrapper.ReturnValue.Error, "Update line of type {0}", val.GetType().ToString());
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace,
                                                                     new List<Object>(), new List<Object>()));
            return answer == StudioDllWrapper.ReturnValue.Ok;
        }

        internal override void RemoveItem(Int32 key, IDataElement item)
        {
            dictionary.Remove(key);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove,
                                                                     item));
        }

        #region IEnumerable Members

        /// <summary>
        /// Yields KeyValuePair&lt;int, TValue&gt; entries rather than bare elements, and does not
        /// refresh stale data first.
        /// </summary>
        public override IEnumerator GetEnumerator()
        {
            return dictionary.GetEnumerator();
        }

        #endregion
    }
}
