/*
 * Points at one data element by its integer key within a DataElementCollection, and converts
 * between that key and the display index through the collection. It listens to the collection
 * through a weak event, so the collection does not keep the reference alive. Collection changes
 * become property-change notifications unless the reference is locked. A key of 0 means no
 * element, and both construction and Reset leave the key there.
 */
using System;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Windows;

namespace TorriMex.Studio.DataElement
{
    public class DataElementReference : ElementReferenceBase<int>, ILockable
    {

        private readonly DataElementCollection dataElementCollection;
        private bool isLocked;

        public DataElementReference(DataElementCollection dataElementCollection)
        {
            this.dataElementCollection = dataElementCollection;

            CollectionChangedEventManager.AddListener(this.OwningCollection, this);

            // Starts with key 0, which IsKeyEmpty reports as empty.
            Initialize(0);
        }
        /// <summary>
        /// Copies only the owning collection and the key; the copy registers its own listener and
        /// starts unlocked.
        /// </summary>
        public DataElementReference(DataElementReference copyFrom)
            : this(copyFrom.OwningCollection)
        {
            ReferencedElementKey = copyFrom.ReferencedElementKey;
        }

        #region ManagedElementReference Members

        [DisplayId]
        public override int DisplayIndex
        {
            get
            {
                // Computed on each read by the collection and never stored here; setting it stores
                // the key the collection returns for that index.
                return OwningCollection.Isn2DisplayIdx(ReferencedElementKey);
            }

            set
            {
                ReferencedElementKey = OwningCollection.DisplayIdx2Isn(value);
            }
        }

        public override bool HasReferencedElement
        {
            get { return ReferencedElement != null; }
        }
        public override bool IsKeyEmpty
        {
            get { return ReferencedElementKey == 0; }
        }

        public override object ReferencedElement
        {
            get { return GetReferencedElement(ReferencedElementKey); }
        }

        protected override DataElementCollection OwningCollection
        {
            get { return dataElementCollection; }
        }

        public override void BeginEdit()
        {
            base.BeginEdit();
        }
        public override void CancelEdit()
        {
            base.CancelEdit();
            // An empty property name tells WPF bindings that every property may have changed.
            OnPropertyChanged(String.Empty);
        }
        public override void EndEdit()
        { 
            base.EndEdit();
            OnPropertyChanged(String.Empty);
        }

        public override IntPtr MarshalKey()
        {
            return MarshalObject.MarshalInt((int)GetReferencedElementKey());
        }

        public override TypeConverter GetConverter(IValidationId validationId)
        {
            return new DataElementReferenceDisplayConverter(dataElementCollection);
        }

        public override bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(CollectionChangedEventManager))
            {
                // Returning true tells the weak event manager the event was handled; events from
                // other managers fall through to the base class.
                OwningCollection_CollectionChanged(sender, (NotifyCollectionChangedEventArgs)e);
                return true;
            }

            return base.ReceiveWeakEvent(managerType, sender, e);
        }

        public void Reset()
        {
            ReferencedElementKey = 0;
        }

        #endregion

		#region ILockable Members

		public void Lock()
		{
			isLocked = true;
		}

		public void Unlock()
		{
			isLocked = false;
			// Raised because collection-change notifications were dropped while locked;
			// ReferencedElement is also named on its own.
			OnPropertyChanged(String.Empty);
			OnPropertyChanged("ReferencedElement");
		}

		#endregion
        #region IDisposable Members
        protected override void UnregisterEventListeners()
        {
            CollectionChangedEventManager.RemoveListener(OwningCollection, this);
            base.UnregisterEventListeners();
        }
        #endregion
        private void OwningCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (!isLocked)
            {
                OnPropertyChanged(String.Empty);   
            }
            


		// Runs even while locked: a Reset of the collection re-resolves the referenced element,
		// while other actions only notify.
		if (e.Action == NotifyCollectionChangedAction.Reset)
			{
				UpdateReferencedElement();
			}      
        }
    }
}
