/*
 * References a project element through a ComplexIsn key (object type, ISN, component global ISN,
 * optional parent key) and maps that key to and from a flat display index used by pickers. For
 * top-level keys the numbering runs first through the main component's repository and then through
 * the exposed items of each loaded sub-component, in ComponentsRepository order. Keys with a
 * parent are numbered inside an owning collection, such as a data source's keys or fields or the
 * task's display forms. That collection is computed on demand, cached, and watched through a weak
 * CollectionChanged listener; a key change drops the cache.
 */
using TorriMex.Studio.Bridge;
using System;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;

using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Program;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Repositories;
using TorriMex.Studio.Repositories.CRR;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Repositories.Tables;
using TorriMex.Studio.Validation;
using StudioDllWrapper = TorriMex.Studio.Bridge.StudioDllWrapper;
using Component = TorriMex.Studio.Project.Component;


namespace TorriMex.Studio.Utils
{
    [Serializable()]
    public class ComponentElementReference : ElementReferenceBase<ComplexIsn>, IConvertible<StudioDllWrapper.COMPLEX_ISN>
    {
        /// <summary>
        /// Cached result of CalculateOwningCollection; null means not yet computed or invalidated,
        /// and the OwningCollection getter recomputes it when it is read.
        /// </summary>
        private DataElementCollection owningCollection;
        /// <summary>
        /// Follows the key's component global ISN; OnValueChanged and ConvertFromDllElement keep it
        /// in step, and a change to it raises a refresh of all properties.
        /// </summary>
        public DataElementReference ComponentReference;
        /// <summary>
        /// Property-list container handed to the display converter; only the constructor that takes
        /// a container sets it.
        /// </summary>
        private object container;
        private Task task;

        public ComponentElementReference(MagicObjects magicType)
            : this(new ComplexIsn(magicType))
        { }

        public ComponentElementReference(ComplexIsn key)
            : this(key, null)
        { }

        /// <summary>
        /// Chains to the key-only constructor, so this instance has no task.
        /// </summary>
        public ComponentElementReference(MagicObjects magicType, object container)
            : this(new ComplexIsn(magicType))
        { this.container = container; }

        /// <summary>
        /// Builds the parent chain recursively: each parent key gets its own reference, and every
        /// reference in the chain shares the same task.
        /// </summary>
        public ComponentElementReference(ComplexIsn key, Task task)
        {
            this.task = task;
            // If key.Parent has ISN 0, InitializeElement leaves the parent off the stored key, but
            // ParentReference is still created.
            if (key.Parent != null)
            {
                InitializeElement(key.MagicType, key.Isn, key.ComponentGlobalIsn, key.Parent.MagicType, key.Parent.Isn, key.Parent.ComponentGlobalIsn);
                ParentReference = new ComponentElementReference(key.Parent, task); //Setting father element
            }
            else
            {
                // Without a parent, the parent fields are passed as None and 0, so
                // InitializeElement attaches no parent key.
                InitializeElement(key.MagicType, key.Isn, key.ComponentGlobalIsn, MagicObjects.None, 0, 0);
            }
        }
#region Display Id Property
        public override int MaxDisplayIndex
        {
            // Recomputed on every read, because sub-components and repositories can change between
            // reads.
            get { return CalculateMaxDisplayIndex(); }
        }

        [DisplayId]
        public override int DisplayIndex
        {
            get { return ReferencedKey2DisplayIdx(ReferencedElementKey); }
            set { ReferencedElementKey = DisplayIdx2ReferencedKey(value); }
        }
#endregion End Display Id Property

        public override object ReferencedElement
        {
            get { return GetReferencedElement(ReferencedElementKey.Isn); }
        }
        public ComponentElementReference ParentReference { get; private set; }
        public ComponentBase ComponentBase
        {
            get
            {
                // Zero counts as a valid component ISN here; only negative values give null.
                if (ReferencedElementKey.ComponentGlobalIsn >= 0)
                {
                    return ProjectManager.Instance.GetComponent(ReferencedElementKey.ComponentGlobalIsn);
                }
                return null;
            }
        }

        public override bool IsKeyEmpty
        {
            // An ISN of 0 marks an empty key, whatever the other key parts hold.
            get { return ReferencedElementKey.Isn == 0; }
        }

        public override bool HasReferencedElement
        {
            get
            {
                if (IsKeyEmpty)
                {
                    return false;
                }
                return ReferencedElement != null;
            }
        }

        protected override void OnValueChanged(object oldValue, object newValue)
        {
            // The cached collection is dropped before the base notification, so any later read of
            // OwningCollection is recomputed for the new key; ComponentReference then takes the
            // new component ISN.
            InvalidateOwningCollection();
            base.OnValueChanged(oldValue, newValue);
            ComponentReference.ReferencedElementKey = ReferencedElementKey.ComponentGlobalIsn;
        }

        protected void InvalidateOwningCollection()
        {
            if (owningCollection != null)
            {
                // The listener is removed while owningCollection is still set, because
                // UnregisterCollectionEvents reaches the collection through the OwningCollection
                // getter.
                UnregisterCollectionEvents();
            }

            owningCollection = null;
        }

        protected override DataElementCollection OwningCollection
        {
            get
            {
                // Recomputed only when nothing is cached and the component ISN is not negative;
                // otherwise the cached value, possibly null, is returned.
                if (owningCollection == null && ReferencedElementKey.ComponentGlobalIsn >= 0)
                {
                    CalculateOwningCollection();
                }

                return owningCollection;
            }
        }

        public static bool HasComponentElement(ComplexIsn key)
        {
            // The temporary reference is built without a task, so its owning collection is found
            // from the key alone.
            ComponentElementReference reference = new ComponentElementReference(key);

            return reference.ReferencedElement != null;
        }

        /// <summary>
        /// Maps a display index back to a key. Example: the main repository holds 5 items,
        /// sub-component A exposes 3 and B exposes 4. Index 4 stays in the main repository. Index 7
        /// exceeds 5 and becomes 2; A holds 3, so the key takes A's global ISN and
        /// A.DisplayIdx2Isn(2). Index 10 becomes 5, passes A to become 2, and resolves in B.
        /// </summary>
        private ComplexIsn DisplayIdx2ReferencedKey(int displayIndex)
        {
            ComplexIsn key = new ComplexIsn(ReferencedElementKey.MagicType);

            key.ComponentGlobalIsn = ReferencedElementKey.ComponentGlobalIsn;
            key.Parent = ReferencedElementKey.Parent;
            if (ReferencedElementKey.Parent == null)
            {
                int isnsCount = ProjectManager.Instance.MainComponent.GetRepositoryByMagicObject(ReferencedElementKey.MagicType, true).Items.Count;
                if (displayIndex > isnsCount)
                {
                    DataElementCollection values = null;

                    displayIndex -= isnsCount;

                    //Iterate through components
                    foreach (ComponentHeader header in ProjectManager.Instance.MainComponent.ComponentsRepository.Items.Where((x) => x is ComponentHeader))
                    {
                        // Only loaded sub-components with a positive global ISN are counted.
                        // CalculateMaxDisplayIndex and ReferencedKey2DisplayIdx use the same
                        // filter and order, and all three must match for indexes to round-trip.
                        if (header.Type == com.torrimex.util.CompTypes.COMP_TYPE_SUB_COMPONENT &&
                            header.IsLoaded && header.GlobalIsn > 0)
                        {
                            Component component = (Component)ProjectManager.Instance.GetComponent(header.GlobalIsn);//extract the concrete component
                            values = component.GetExposedItemsCollection(ReferencedElementKey.MagicType);
                            if (displayIndex <= values.Items.Count)
                            {
                                key.ComponentGlobalIsn = component.ComponentGlobalIsn;
                                key.Isn = values.DisplayIdx2Isn(displayIndex);
                                return key;
                            }
                            else
                            {
                                displayIndex -= values.Items.Count;
                            }
                        }
                    }
                }
                else
                {
                    key.ComponentGlobalIsn = ProjectManager.Instance.MainComponent.ComponentGlobalIsn;
                    key.Isn = ProjectManager.Instance.MainComponent.GetRepositoryByMagicObject(ReferencedElementKey.MagicType, true).DataElementCollection.DisplayIdx2Isn(displayIndex);
                    return key;
                }
            }
            // Reached for keys with a parent, and for a top-level index that lies past every
            // sub-component. In both cases the index is mapped through OwningCollection, or the
            // ISN becomes 0 when no collection exists.
            key.Isn = (OwningCollection != null) ? OwningCollection.DisplayIdx2Isn(displayIndex) : 0;
            return key;
        }

        private int CalculateMaxDisplayIndex()
        {
            // With the sizes 5, 3 and 4 used above, a top-level key has 12 display positions. A
            // key with a parent has only its owning collection's size, or 0 when there is none.
            int count;

            if (ReferencedElementKey.Parent != null)
            {
                count = (OwningCollection != null) ? OwningCollection.Items.Count : 0;
            }
            else
            {
                count = ProjectManager.Instance.MainComponent.GetRepositoryByMagicObject(ReferencedElementKey.MagicType, true).DataElementCollection.Items.Count;
                if (ReferencedElementKey.Parent == null)
                {
                    DataElementCollection values = null;

                    //Iterate through components
                    foreach (ComponentHeader header in ProjectManager.Instance.MainComponent.ComponentsRepository.Items.Where((x) => x is ComponentHeader))
                    {
                        if (header.Type == com.torrimex.util.CompTypes.COMP_TYPE_SUB_COMPONENT &&
                            header.IsLoaded && header.GlobalIsn > 0)
                        {
                            Component component = (Component)ProjectManager.Instance.GetComponent(header.GlobalIsn);//extract the concrete component
                            values = component.GetExposedItemsCollection(ReferencedElementKey.MagicType);
                            count += values.Items.Count;
                        }
                    }
                }
            }


            return count;
        }

        /// <summary>
        /// Inverse of DisplayIdx2ReferencedKey for top-level keys with a positive component ISN. It
        /// starts from the main repository count, adds the size of each earlier sub-component, then
        /// adds the position inside the matching one. With 5, 3 and 4 as above, position 2 in B
        /// gives 5 + 3 + 2 = 10.
        /// </summary>
        private int ReferencedKey2DisplayIdx(ComplexIsn referencedKey)
        {
            if (referencedKey.Parent == null)
            {
                if (referencedKey.ComponentGlobalIsn > 0)
                {
                    int absoluteIsnIndex = ProjectManager.Instance.MainComponent.GetRepositoryByMagicObject(referencedKey.MagicType, true).Items.Count;

                    //Iterate through components
                    foreach (ComponentHeader header in ProjectManager.Instance.MainComponent.ComponentsRepository.Items.Where((x) => x is ComponentHeader))
                    {
                        if (header.Type == com.torrimex.util.CompTypes.COMP_TYPE_SUB_COMPONENT &&
                            header.IsLoaded && header.GlobalIsn > 0)
                        {
                            Component component = (Component)ProjectManager.Instance.GetComponent(header.GlobalIsn);//extract the concrete component
                            DataElementCollection values = component.GetExposedItemsCollection(referencedKey.MagicType);
                            if (header.GlobalIsn == referencedKey.ComponentGlobalIsn)
                            {
                                absoluteIsnIndex += values.Isn2DisplayIdx(referencedKey.Isn);
                                break;
                            }
                            else
                            {
                                absoluteIsnIndex += values.Items.Count;
                            }
                        }
                    }
                    return absoluteIsnIndex;
                }
            }
            // Keys with a parent, and top-level keys with component ISN 0 or less, are numbered
            // inside OwningCollection; with no collection the index is 0.
            if (OwningCollection == null)
            {
                return 0;
            }
            return OwningCollection.Isn2DisplayIdx(referencedKey.Isn);
        }


#region Handle CollectionChanged
        private void RegisterCollectionEvents()
        {
            // A weak listener, so the collection does not keep this reference alive; events arrive
            // through ReceiveWeakEvent.
            CollectionChangedEventManager.AddListener((INotifyCollectionChanged)OwningCollection, this);
        }

        private void UnregisterCollectionEvents()
        {
            CollectionChangedEventManager.RemoveListener((INotifyCollectionChanged)OwningCollection, this);
        }
#endregion End Handle CollectionChanged

        /// <summary>
        /// Chooses the collection that numbers this key. When the parent is a data source, it is
        /// the DBH's key collection for Key objects and its field collection for anything else.
        /// When the parent is a task header or a Program key, it is the task's display forms.
        /// Without a parent, it is the repository for the key's type in the key's component.
        /// </summary>
        protected void CalculateOwningCollection()
        {
            DataElementCollection collection = null;

            if (ReferencedElementKey.Parent != null)
            {
                // The parent is resolved through a new reference built without a task.
                ComponentElementReference componentElementReference = new ComponentElementReference(ReferencedElementKey.Parent);
                if (componentElementReference.ReferencedElement is DataSourceDefinition)
                {
                    DataSourceDBH dataSourceDBH = componentElementReference.HasReferencedElement
                        ? (DataSourceDBH)((DataSourceDefinition)componentElementReference.ReferencedElement).Dbh
                        : null;

                    if (dataSourceDBH != null)
                    {
                        collection = (ReferencedElementKey.MagicType == MagicObjects.Key) ? dataSourceDBH.KeyCollection : dataSourceDBH.FldCollection;
                    }
                }
                else if (componentElementReference.ReferencedElement is TaskHeader || componentElementReference.ReferencedElementKey.MagicType == MagicObjects.Program)
                {
                    collection = task.DisplayForms.DataElementCollection;
                }
            }
            else
            {
                RepositoryBase repo = (ComponentBase == null) ? null : ComponentBase.GetRepositoryByMagicObject(ReferencedElementKey.MagicType, true);
                if (repo != null)
                {
                    collection = repo.DataElementCollection;
                }
            }

            // Normally called while the cache is null: a found collection is stored and listened
            // to, and a null result registers nothing.
            if (collection != owningCollection)
            {
                owningCollection = collection;
                RegisterCollectionEvents();
            }
        }

        // Link and UnLink all from/to DLL format
        public void ConvertFromDllElement(StudioDllWrapper.COMPLEX_ISN dllData)
        {
            // Overwrites the key in place from the native struct, then drops the cached collection
            // and updates ComponentReference, as OnValueChanged does, but without calling
            // base.OnValueChanged.
            ReferencedElementKey.ConvertFromDllElement(dllData);
            InvalidateOwningCollection();
            ComponentReference.ReferencedElementKey = ReferencedElementKey.ComponentGlobalIsn;
        }

        public void ConvertToDllElement(ref StudioDllWrapper.COMPLEX_ISN dllData)
        {
            ReferencedElementKey.ConvertToDllElement(ref dllData);
        }

        ///<summary> Return a pointer to COMPLEX_ISN; the caller frees it with Marshal.FreeCoTaskMem </summary>
        public override IntPtr MarshalKey()
        {
            var complexIsn = new StudioDllWrapper.COMPLEX_ISN();
            ConvertToDllElement(ref complexIsn);
            var ptr = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(complexIsn));
            // fDeleteOld is false because the newly allocated block holds no earlier structure to
            // release.
            System.Runtime.InteropServices.Marshal.StructureToPtr(complexIsn, ptr, false);
            return ptr;
        }

        public override int GetHashCode()
        {
            // The hash comes from the key alone, so two references with equal keys hash alike.
            return ReferencedElementKey.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // Two references are equal only when both resolve to the same owning-collection
            // instance and their key hashes match. Reading OwningCollection here may compute and
            // cache it on either object.
            if (obj == null || !(obj is ComponentElementReference))
                return false;

            if (OwningCollection != ((ComponentElementReference)obj).OwningCollection)
            {
                return false;
            }

            return GetHashCode() == obj.GetHashCode();
        }

        /// <summary>
        /// Initialize element
        /// </summary>
        /// <param name="magicType"></param>
        /// <param name="isn"></param>
        /// <param name="componentIsn"></param>
        /// <param name="parentMagicType"></param>
        /// <param name="parentIsn"></param>
        /// <param name="parentComponentIsn"></param>
        private void InitializeElement(MagicObjects magicType, int isn, int componentIsn, MagicObjects parentMagicType, int parentIsn, int parentComponentIsn)
        {
            var complexIsn = new ComplexIsn(magicType, isn, componentIsn);
            // The parent key is attached only when parentIsn is positive, so a parent ISN of 0
            // means no parent.
            if (parentIsn > 0)
            {
                complexIsn.Parent = new ComplexIsn(parentMagicType, parentIsn, parentComponentIsn);
                complexIsn.Parent.Isn = parentIsn;
                complexIsn.Parent.ComponentGlobalIsn = parentComponentIsn;
            }
            this.Initialize(complexIsn);

            // Each reference creates its own ComponentReference and subscribes to its changes.
            ComponentReference = ProjectManager.Instance.CreateComponentReference();
            ComponentReference.ValueChangedEvent += new EventHandler<ValueChangedEventArgs>(ComponentReference_ValueChangedEvent);
            // Clears any cache, so the first read of OwningCollection computes it for this key.
            InvalidateOwningCollection();
        }

        private void ComponentReference_ValueChangedEvent(object sender, ValueChangedEventArgs e)
        {
            // An empty property name tells bindings that all properties may have changed.
            OnPropertyChanged("");
        }

        protected virtual void owningCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any change to the owning collection can shift display indexes, so every property is
            // refreshed.
            OnPropertyChanged(string.Empty);
        }

        public override System.ComponentModel.TypeConverter GetConverter(IValidationId validationId)
        {
            // The converter receives the key's object type, plus the container when it implements
            // IPropertyListContainer, otherwise null.
            return new TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.ComponentElementReferenceDisplayConverter(
                this.ReferencedElementKey.MagicType, this.container as IPropertyListContainer);
        }

        public override bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            //Handle CollectionChanged event
            if (managerType == typeof(CollectionChangedEventManager))
            {
                owningCollection_CollectionChanged(sender, (NotifyCollectionChangedEventArgs)e);
                return true;
            }
            return base.ReceiveWeakEvent(managerType, sender, e);
        }

    }
}
