/*
 * Holds a reference from one data element to another element in an owning collection, identified
 * by a key. The key is kept in ReferencedElementKeyBinding when one is set, and in a private field
 * otherwise. Every read and write goes through GetReferencedElementKey and
 * SetReferencedElementKey, so both stores behave the same. While an element is referenced, this
 * object listens weakly to that element's PropertyChanged and re-raises each change as a change of
 * ReferencedElement. Changing the key moves the subscription to the new element, and Dispose
 * removes it. The generic subclass exposes the key as a typed property and supplies the empty key.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;
using log4net;
using TorriMex.Common.Utils;
using TorriMex.Studio.Bindings;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation;

namespace TorriMex.Studio.DataElement
{
    [SupportReferenceTranslation]
    public abstract class ElementReferenceBase : ValueSetter, ITypeConverterProvider, IWeakEventListener, IDisposable, IEditableObject
    {
        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Key storage used only while ReferencedElementKeyBinding is null.
        /// </summary>
        private object referencedElementKey;

        private bool isDisposed;

        public abstract object ReferencedElement { get; }
        protected abstract DataElementCollection OwningCollection { get; }
        public abstract bool IsKeyEmpty { get; }
        public abstract bool HasReferencedElement { get; }
        public abstract IntPtr MarshalKey();

        /// <summary>
        /// The display index is the 1-based index of the referenced element 
        /// in the owning collection, which is recieved from the APIs as the 
        /// display ID of the referemce field.
        /// </summary>
        public abstract int DisplayIndex { get; set; }
        /// <summary>
        /// The upper bound for the 1-based DisplayIndex equals the item count of the owning
        /// collection, so 5 items allow indexes 1 to 5.
        /// </summary>
        public virtual int MaxDisplayIndex
        {
            get { return OwningCollection.Items.Count; }
        }

        /// <summary>
        /// The binding takes precedence over the field. A null value from the binding is replaced
        /// by GetEmptyKey, so callers get an empty key instead of null; the field is returned as it
        /// is, even when null.
        /// </summary>
        public object GetReferencedElementKey()
        {
            if (ReferencedElementKeyBinding != null)
            {
                var value = ReferencedElementKeyBinding.GetValue();
                if (value == null)
                {
                    value = GetEmptyKey();
                }

                return value;
            }
            return referencedElementKey;
        }

        /// <summary>
        /// Nothing happens when the new key equals the current one. Otherwise the order matters.
        /// Listening stops first, while ReferencedElement still resolves to the old element. The
        /// value-setter callback runs and the old key is captured before storing. Listening
        /// restarts only after the new key is in place, so the new element is the one subscribed
        /// to.
        /// </summary>
        public void SetReferencedElementKey(object value)
        {
            if (!Object.Equals(GetReferencedElementKey(), value))
            {
                StopPropertyChangedEventListening();
                InvokeValueSetterCallback(value);
                var oldValue = GetReferencedElementKey();
                if (ReferencedElementKeyBinding != null)
                {
                    ReferencedElementKeyBinding.SetValue(value);
                }
                else
                {
                    referencedElementKey = value;
                }

                OnValueChanged(oldValue, value);
                // An empty property name is the INotifyPropertyChanged convention for "all
                // properties changed", because the key change also changes ReferencedElement,
                // DisplayIndex and similar derived values.
                OnPropertyChanged("");
                StartPropertyChangedEventListening();
            }
        }
        /// <summary>
        /// Force recheck if am element that I reference changed (by unsubscribing and resubscrtibing)
        /// </summary>
        /// 
        protected void UpdateReferencedElement()
        {
            StopPropertyChangedEventListening();
            StartPropertyChangedEventListening();
        }
        /// <summary>
        /// PropertyChangedEventManager holds this listener weakly, so the referenced element does
        /// not keep this reference alive. The empty property name subscribes to changes of every
        /// property. Nothing is subscribed when there is no referenced element or it does not
        /// implement INotifyPropertyChanged.
        /// </summary>
        private void StartPropertyChangedEventListening()
        {
            if (HasReferencedElement)
            {
                var referencedElementNotifyPropertyChanged = ReferenceAs<INotifyPropertyChanged>();
                if (referencedElementNotifyPropertyChanged != null)
                {
                    log.DebugFormat("Start listening to events on {0}", referencedElementNotifyPropertyChanged);

                    PropertyChangedEventManager.AddListener(referencedElementNotifyPropertyChanged, this, string.Empty);
                }
            }

        }

        /// <summary>
        /// Must run while the key still points to the element that was subscribed to, otherwise the
        /// removal targets the wrong source.
        /// </summary>
        private void StopPropertyChangedEventListening()
        {
            if (HasReferencedElement)
            {
                var referencedElementNotifyPropertyChanged = ReferenceAs<INotifyPropertyChanged>();
                if (referencedElementNotifyPropertyChanged != null)
                {
                    log.DebugFormat("Stop listening to events on {0}", referencedElementNotifyPropertyChanged);
                    PropertyChangedEventManager.RemoveListener(referencedElementNotifyPropertyChanged, this, string.Empty);
                }
            }
        }

        /// <summary>
        /// Sets the starting key without invoking the value-setter callback or raising change
        /// notifications, unlike SetReferencedElementKey, and then subscribes to the element that
        /// the key resolves to.
        /// </summary>
        public virtual void Initialize(object initialKeyValue)
        {
            if (ReferencedElementKeyBinding != null)
            {
                ReferencedElementKeyBinding.SetValue(initialKeyValue);
            }
            else
            {
                referencedElementKey = initialKeyValue;
            }

            StartPropertyChangedEventListening();
        }

        public BindingBase ReferencedElementKeyBinding { get; set; }

        public abstract TypeConverter GetConverter(IValidationId validationId);

        public T ReferenceAs<T>() where T : class
        {
            return ReferencedElement as T;
        }

        /// <summary>
        /// Looks the element up by isn in the owning collection's keyed items. It returns null when
        /// there is no owning collection, and the collection's default when the isn is not present.
        /// </summary>
        protected object GetReferencedElement(int isn)
        {
            if (OwningCollection == null)
            {
                return null;
            }
            return (OwningCollection.Items.GetItemByKey(isn));
        }

        protected virtual void ReferencedElement_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Forward change in referenced element with appropriate property name.
            RaisePropertyChangedEvent(new ForwardedPropertyChangedEventArgs("ReferencedElement", sender, e));
        }
#region IWeakEventListener Members

        /// <summary>
        /// Returns true only for events from PropertyChangedEventManager, which are forwarded
        /// through ReferencedElement_PropertyChanged. Any other manager type is reported as not
        /// handled.
        /// </summary>
        public virtual bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(PropertyChangedEventManager))
            {
                log.DebugFormat("Received property changed event on {0}", sender);

                ReferencedElement_PropertyChanged(sender, e as PropertyChangedEventArgs);
                return true;
            }
            else
            {
                return false; //This event is not handled as PropertyChangedEventManager
            }
        }

#endregion

#region IDisposable Members

        /// <summary>
        /// Idempotent: the isDisposed flag makes later calls do nothing.
        /// </summary>
        public void Dispose()
        {
            if (!isDisposed)
            {
                UnregisterEventListeners();
                isDisposed = true;
            }
        }

        protected virtual void UnregisterEventListeners()
        {
            StopPropertyChangedEventListening();
        }
#endregion

#region IEditableObject Members
#region pending changes support
        public virtual void BeginEdit()
        {
        }
        public virtual void CancelEdit()
        {
        }
        public virtual void EndEdit()
        {
        }
#endregion
#endregion

#region Update Referenced value when changed in UI
        protected abstract object GetEmptyKey();
#endregion
    }

    /// <summary>
    /// Gives the key a typed property; the Key attribute marks it as the property that
    /// ElementReferenceTranslator appends when building key paths.
    /// </summary>
    public abstract class ElementReferenceBase<Tkey> : ElementReferenceBase
    {
        [Key]
        [PropertyUsedInHashCode]
        public virtual Tkey ReferencedElementKey {
            get
            {
                return ((Tkey)(GetReferencedElementKey()));
            }
            set
            {
                SetReferencedElementKey(value);
            }
        }

        /// <summary>
        /// For value types the default is returned, so an int key gives 0. When default(Tkey) is
        /// null, a new instance is created through its parameterless constructor, so the empty key
        /// is never null.
        /// </summary>
        protected override object GetEmptyKey()
        {
            if ((object)default(Tkey) == null)
            {
                return Activator.CreateInstance<Tkey>();
            }
            return default(Tkey);
        }
    }


}
