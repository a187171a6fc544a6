/*
 * Holds a reference from a task element to an item in a task's collection. The item can be in the
 * task itself or in one of its logical ancestors. When the constructor allows it, the item can
 * also be in the root task of another loaded component's main program. The user sees and edits a
 * flat 1-based display index, and one of two private converters, picked once in the constructor,
 * turns that index into the stored ReferencedElementKey and back. In the component-aware layout,
 * the items of loaded components come first, in repository order, followed by the task's own
 * chain. ComponentReference copies the component part of the key and must be in step before the
 * index is read back.
 */
using System;
using System.ComponentModel;
using System.Linq;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property;
using TorriMex.Studio.Repositories.CRR;
using TorriMex.Studio.Utils.Converters;
using TorriMex.Studio.Validation;

namespace TorriMex.Studio.Program
{
    /// <summary>
    /// Element may hold a reference to a TaskElement
    /// </summary>
    [Serializable]
    public class TaskElementReference : TaskElementReferenceBase
    {
        /// <summary>
        /// Null unless the constructor was told the reference may come from a component. When set,
        /// it follows ReferencedElementKey.ComponentGlobalIsn, and the component-aware converter
        /// reads it to find which component's items to count ahead of the item.
        /// </summary>
        public DataElementReference ComponentReference;
        /// <summary>
        /// Chosen once per instance, and every DisplayIndex read and write goes through it, so the
        /// two index layouts never mix within one reference.
        /// </summary>
        private IDisplayIndexConverter DisplayConverter;

        /// <summary>
        /// References built this way see only the task and its ancestors, never other components.
        /// </summary>
        public TaskElementReference(CollectionDelegate collectionDelegate, Task task)
            : this(collectionDelegate, task, false)
        {
        }

        public TaskElementReference(CollectionDelegate collectionDelegate, Task task, bool canBeFromComponent) : base(collectionDelegate, task)
        {
            if (canBeFromComponent)
            {
                // Reference to component element
                ComponentReference = Project.ProjectManager.Instance.CreateComponentReference();
                // From here on, every display index is laid out as the items of the other
                // components first, then this task's chain.
                DisplayConverter = new DisplayIndexConverterWithinComponent(this);
            }
            else
            {
                DisplayConverter = new DisplayIndexConverter(this);
            }
        }

        public override int MaxDisplayIndex
        {
            // Recomputed on every read, so it follows items added to or removed from the
            // collections, and components loaded later.
            get { return CalculateMaxDisplayIndex(); }
        }

        [DisplayId()]
        public override int DisplayIndex
        {
            get
            {
                // Index 0 stands for an empty key in both converters.
                return DisplayConverter.ReferencedKey2DisplayIdx(ReferencedElementKey);
            }
            // An index that matches no item stores an empty key rather than throwing, which
            // TryParse relies on.
            set { ReferencedElementKey = DisplayConverter.DisplayIdx2ReferencedKey(value); }
        }

        /// <summary>
        /// Total amount of items in ancestor chain and parent (not only in parent as in base class)
        /// </summary>
        /// <returns></returns>
        private int CalculateMaxDisplayIndex()
        {
            // Own collection size plus GetIndexOffset, the number of display slots the converters
            // place ahead of this task's items. For example, 3 own items with an offset of 5 gives
            // 8.
            int count = GetCollectionDelegate(Task).Items.Count + Task.GetIndexOffset(GetCollectionDelegate);
            // Only the component-aware layout adds other components' items, matching the prefix
            // that DisplayIndexConverterWithinComponent puts ahead of local indexes.
            if (DisplayConverter is DisplayIndexConverterWithinComponent)
            {
                // Get from other components
                DataElementCollection componentParent = null;
                foreach (var componentHeader in Project.ProjectManager.Instance.MainComponent.ComponentsRepository.Items.OfType<ComponentHeader>())
                {
                    // Only loaded components of type CT_COMPONENT with a positive GlobalIsn are
                    // counted here.
                    if (componentHeader.Type != com.torrimex.util.CompTypes.CT_COMPONENT ||
                        componentHeader.IsLoaded == false || componentHeader.GlobalIsn <= 0)
                    {
                        continue;
                    }
                    // Index 0 asks GetAncestorCollection for the component's root task's own
                    // collection. A component with no main program counts as 0 items, as in
                    // GetItemsInComponents.
                    Project.Component component = ((Project.Component)Project.ProjectManager.Instance.GetComponent(componentHeader.GlobalIsn));
                    if (component.MainProgram == null)
                    {
                        continue;
                    }
                    componentParent = component.MainProgram.RootTask.GetAncestorCollection(0, GetCollectionDelegate);
                    count += componentParent.Items.Count;
                }
            }
            return count;
        }

        public static bool TryParse(int value, Task task, CollectionDelegate collection, out TaskElementReference result)
        {
            // Always a new reference without component support, so indexes are read in the plain
            // layout. The result is non-null even when false is returned.
            result = new TaskElementReference(collection, task);
            result.DisplayIndex = value;
            // An index of 0, or one that lands in no collection of the chain, leaves the key empty
            // and gives false.
            if (result.IsKeyEmpty)
            {
                return false;
            }
            return true;
        }

        public override TypeConverter GetConverter(IValidationId validationId)
        {
            // validationId is not used; the same converter type comes back for every id.
            return new TaskElementReferenceDisplayConverter(GetCollectionDelegate, Task);
        }

        public override void ConvertFromDllElement(Bridge.StudioDllWrapper.TASK_ELEMENT_ID dllData)
        {
            // The base loads ReferencedElementKey first. Copying its component part afterwards
            // lets the component-aware converter match the right component.
            base.ConvertFromDllElement(dllData);
            if (ComponentReference != null)
            {
                ComponentReference.ReferencedElementKey = this.ReferencedElementKey.ComponentGlobalIsn;
            }
        }

        protected override void OnValueChanged(object oldValue, object newValue)
        {
            // Same copy as in ConvertFromDllElement, so a key changed through DisplayIndex keeps
            // ComponentReference current.
            base.OnValueChanged(oldValue, newValue);
            if (ComponentReference != null)
            {
                ComponentReference.ReferencedElementKey = this.ReferencedElementKey.ComponentGlobalIsn;
            }
        }

        #region IConvertIdx

        /// <summary>
        /// The two methods must be inverses over one layout, or reading DisplayIndex right after
        /// setting it would give a different number.
        /// </summary>
        private interface IDisplayIndexConverter
        {
            ReferencedKey DisplayIdx2ReferencedKey(int displayIndex);
            int ReferencedKey2DisplayIdx(ReferencedKey referencedKey);
        }

        /// <summary>
        /// Converts display index from this stucture to ReferencedKey of TaskElement
        /// As opposite to ElementReference, here reference can come from parent task also.
        /// So parent's task index is calculated
        /// </summary>
        private class DisplayIndexConverter : IDisplayIndexConverter
        {
            private TaskElementReference reference = null;

            public DisplayIndexConverter(TaskElementReference instance)
            {
                this.reference = instance;
            }

            public ReferencedKey DisplayIdx2ReferencedKey(int displayIndex)
            {
                const int parent = 0;
                const int parentPosition = 0;

                // 0 maps to the empty key without walking the chain.
                if (displayIndex == 0)
                {
                    return new ReferencedKey(parentPosition, parent);
                }

                int newParent = 0;
                int newParentPosition = 0;
                Task currentTask = this.reference.Task;
                int parentLevelInFor = 0;
                // Walks from this task up through LogicalParent. Each level's items fill the
                // display range just above that level's GetIndexOffset. For example, with offset 5
                // and 3 items, indexes 6 to 8 hit this task, and 7 gives shifted index 2, the Isn
                // of its second item. Index 4 gives -1 there, so the walk moves on to the parent.
                while (currentTask != null)
                {
                    // Check ancestors of this element and of the parent.
                    int indexOffset = currentTask.GetIndexOffset(this.reference.GetCollectionDelegate);
                    DataElementCollection parentCollection = this.reference.GetCollectionDelegate(currentTask);
                    int shiftedDisplayIndex = displayIndex - indexOffset;
                    if (shiftedDisplayIndex > 0 && shiftedDisplayIndex <= parentCollection.Items.Count)
                    {
                        // Parent holds how many steps up from the reference's task the item lives,
                        // except that a main program level is marked with PARENT_IS_MAIN_PRG.
                        newParent = currentTask.IsMainProgram ? Task.PARENT_IS_MAIN_PRG : parentLevelInFor; // Main program
                        newParentPosition = parentCollection.DisplayIdx2Isn(shiftedDisplayIndex);
                        return new ReferencedKey(newParentPosition, newParent);
                    }

                    parentLevelInFor++;
                    currentTask = currentTask.LogicalParent;
                }

                // Reached only when no level matched, so both values are still 0 and the key is
                // empty.
                return new ReferencedKey(newParentPosition, newParent);
            }

            public int ReferencedKey2DisplayIdx(ReferencedKey referencedKey)
            {
                // Isn 0 is the empty key. A Parent that no longer resolves to an ancestor also
                // gives 0.
                if (referencedKey.Isn == 0)
                {
                    return 0;
                }
                Task ancestorTask = this.reference.Task.GetAncestorTask(referencedKey.Parent);
                if (ancestorTask == null)
                {
                    return 0;
                }
                // The DisplayIndex getter passes the reference's own key, so the parameter and
                // ReferencedElementKey name the same key here. Isn2DisplayIdx gives the 1-based
                // position inside the ancestor's collection, and adding the offset undoes the
                // subtraction made in DisplayIdx2ReferencedKey.
                var parentCollection = this.reference.Task.GetAncestorCollection(this.reference.ReferencedElementKey.Parent, this.reference.GetCollectionDelegate);
                int indexOffset = ancestorTask.GetIndexOffset(this.reference.GetCollectionDelegate);
                return parentCollection.Isn2DisplayIdx(this.reference.ReferencedElementKey.Isn) + indexOffset;
            }
        }

        /// <summary>
        /// Converts display index from this structure to ReferencedKey of TaskElement
        /// Looks also in other components
        /// </summary>
        private class DisplayIndexConverterWithinComponent : IDisplayIndexConverter
        {
            private TaskElementReference reference = null;

            public DisplayIndexConverterWithinComponent(TaskElementReference instance)
            {
                this.reference = instance;
            }

            public ReferencedKey DisplayIdx2ReferencedKey(int displayIndex)
            {
                const int parent = 0;
                const int parentPosition = 0;
                int newParent = 0;
                int newParentPosition = 0;

                if (displayIndex == 0)
                {
                    // The three-argument key also clears the component part.
                    return new ReferencedKey(parentPosition, parent, 0);
                }
                int componentGlobalIsn = 0;
                int itemsInComponents = GetItemsInComponents();
                // Indexes 1 to itemsInComponents belong to other components. Larger ones fall
                // through to the task chain after that prefix is removed.
                if (displayIndex <= itemsInComponents)
                {
                    // References from other components
                    DataElementCollection parentCollection = null;
                    // Components are visited in repository order, each one using up its item
                    // count. For example, with components of 4 and 3 items and index 6, the first
                    // is skipped, leaving 2, so the second component's item 2 is chosen.
                    foreach (var componentHeader in Project.ProjectManager.Instance.MainComponent.ComponentsRepository.Items.OfType<ComponentHeader>())
                    {
                        if (componentHeader.Type != com.torrimex.util.CompTypes.CT_COMPONENT ||
                            componentHeader.IsLoaded == false || componentHeader.GlobalIsn <= 0)
                        {
                            continue;
                        }

                        Project.Component component = ((Project.Component)Project.ProjectManager.Instance.GetComponent(componentHeader.GlobalIsn));
                        if (component.MainProgram == null)
                        {
                            continue;
                        }
                        parentCollection = component.MainProgram.RootTask.GetAncestorCollection(0, this.reference.GetCollectionDelegate);
                        if (displayIndex <= parentCollection.Items.Count)
                        {
                            componentGlobalIsn = component.ComponentGlobalIsn;
                            // Items of another component are always reached through its main
                            // program.
                            newParent = Task.PARENT_IS_MAIN_PRG; // Main program
                            newParentPosition = parentCollection.DisplayIdx2Isn(displayIndex);
                            break;
                        }
                        displayIndex -= parentCollection.Items.Count;
                    }
                    return new ReferencedKey(newParentPosition, newParent, componentGlobalIsn);
                }
                // Shifts the index into the range the plain converter uses. The walk below then
                // matches DisplayIndexConverter and returns keys without a component.
                displayIndex -= itemsInComponents;
                Task currentTask = this.reference.Task;
                int parentLevelInFor = 0;
                while (currentTask != null)
                {
                    // Check ancestors of this element and of the parent.
                    int indexOffset = currentTask.GetIndexOffset(this.reference.GetCollectionDelegate);
                    DataElementCollection parentCollection = this.reference.GetCollectionDelegate(currentTask);
                    int shiftedDisplayIndex = displayIndex - indexOffset;
                    if (shiftedDisplayIndex > 0 && shiftedDisplayIndex <= parentCollection.Items.Count)
                    {
                        newParent = currentTask.IsMainProgram ? Task.PARENT_IS_MAIN_PRG : parentLevelInFor; // Main program
                        newParentPosition = parentCollection.DisplayIdx2Isn(shiftedDisplayIndex);
                        return new ReferencedKey(newParentPosition, newParent);
                    }

                    parentLevelInFor++;
                    currentTask = currentTask.LogicalParent;
                }

                if (newParentPosition > 0)
                {
                    return new ReferencedKey(newParentPosition, newParent);
                }
                return new ReferencedKey(0, 0, 0);
            }

            public int ReferencedKey2DisplayIdx(ReferencedKey referencedKey)
            {
                if (referencedKey.Isn == 0)
                {
                    return 0;
                }
                // A key without a positive component id is local. Its position is worked out as in
                // the plain converter and then pushed past the component prefix.
                if (referencedKey.ComponentGlobalIsn <= 0)
                {
                    Task ancestorTask = this.reference.Task.GetAncestorTask(referencedKey.Parent);
                    if (ancestorTask == null)
                    {
                        return 0;
                    }
                    var parentCollection = this.reference.Task.GetAncestorCollection(this.reference.ReferencedElementKey.Parent, this.reference.GetCollectionDelegate);
                    int indexOffset = ancestorTask.GetIndexOffset(this.reference.GetCollectionDelegate);
                    int itemsInComponents = GetItemsInComponents();
                    return parentCollection.Isn2DisplayIdx(this.reference.ReferencedElementKey.Isn) + indexOffset + itemsInComponents;
                }
                else
                {
                    int displayIdx = 0;
                    // Adds up the item counts of the components ahead of the matching one, then
                    // adds the item's position inside it. With 4 items ahead and the item second
                    // in its collection, the result is 6, the inverse of the example above. If no
                    // header matches, the total of every counted component comes back.
                    foreach (var componentHeader in Project.ProjectManager.Instance.MainComponent.ComponentsRepository.Items.OfType<ComponentHeader>())
                    {
                        if (componentHeader.Type != com.torrimex.util.CompTypes.CT_COMPONENT || componentHeader.IsLoaded == false)
                        {
                            continue;
                        }

                        Project.Component component = ((Project.Component)Project.ProjectManager.Instance.GetComponent(componentHeader.GlobalIsn));
                        DataElementCollection collection = component.MainProgram == null ? null : component.MainProgram.RootTask.GetAncestorCollection(0, this.reference.GetCollectionDelegate);
                        // Matches on ComponentReference rather than on the key passed in, so
                        // ComponentReference must already be updated through OnValueChanged or
                        // ConvertFromDllElement.
                        if (componentHeader.GlobalIsn == this.reference.ComponentReference.ReferencedElementKey)
                        {
                            displayIdx += ((collection == null) ? 0 : (collection.Isn2DisplayIdx(referencedKey.Isn)));
                            break;
                        }

                        displayIdx += collection == null ? 0 : collection.Items.Count;
                    }
                    return displayIdx;
                }
            }

            /// <summary>
            /// Size of the component prefix of the display range: the item count of each loaded
            /// CT_COMPONENT's main program root collection, with 0 for a component without a main
            /// program. It is used in both directions to shift local indexes past other components'
            /// items.
            /// </summary>
            public int GetItemsInComponents()
            {
                int count = 0;
                DataElementCollection collection;
                foreach (var componentHeader in Project.ProjectManager.Instance.MainComponent.ComponentsRepository.Items.OfType<ComponentHeader>())
                {
                    if (componentHeader.Type != com.torrimex.util.CompTypes.CT_COMPONENT ||
                        componentHeader.IsLoaded == false)
                    {
                        continue;
                    }
                    Project.Component component = ((Project.Component)Project.ProjectManager.Instance.GetComponent(componentHeader.GlobalIsn));
                    collection = (component.MainProgram == null) ? null : component.MainProgram.RootTask.GetAncestorCollection(0, this.reference.GetCollectionDelegate);
                    count += (collection == null) ? 0 : collection.Items.Count;
                }
                return count;
            }
        }

        #endregion
    }
}
