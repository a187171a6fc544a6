/*
 * Builds picker hierarchy items for a component's repository. Headers and folders become group
 * items, and every other element becomes a ComponentItemView wrapping a ComponentElementReference
 * keyed by the element's ISN and, for exposed items, its component global ISN. Walking to child
 * items is left to the supplied ComponentItemHierarchyEnumerator. Display numbering is left to a
 * ComponentDisplayIndexingStrategy built from the start index and the component's exposed items.
 */
using System.Collections;

using com.torrimex.util;

using TorriMex.Common.ViewModel;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property;
using TorriMex.Studio.Repositories;
using TorriMex.Studio.Repositories.CRR;


namespace TorriMex.Studio.Utils
{
    class ComponentItemHierarchyBuilder : IndexedItemsHierarchyBuilderBase
    {
        private MagicObjects magicObjectType;
        private ComponentItemHierarchyEnumerator componentItemHierarchyEnumerator;
        private bool isProgramSelectioPickList;

        public ComponentItemHierarchyBuilder(MultipleElementManager sourceCollection, System.Predicate<object> filter, int displayIndex, ComponentItemHierarchyEnumerator enumerator, DataElementCollection exposedItemsInComponent,  bool isProgramSelectioPickList)
            : base(sourceCollection, filter, new ComponentDisplayIndexingStrategy(displayIndex, exposedItemsInComponent))
        {
            // The object type for new keys comes from the source collection's DLL type, so every
            // element item built here shares it.
            magicObjectType = ProjectManager.DllObjectTypetoMagicObjects(sourceCollection.DllObjectType);
            componentItemHierarchyEnumerator = enumerator;
            this.isProgramSelectioPickList = isProgramSelectioPickList;
        }

        protected override HierarchyItemView CreateHierarchyItem(object item)
        {
            if (item is ComponentHeader || item is Folder)
            {
              HierarchyItemView itemView = new ComponentItemView(item);
              // In a program-selection pick list, folders become read-only.
              if (item is Folder && this.isProgramSelectioPickList)
              {
                itemView.IsReadOnly = true;
              }
              return itemView;
            }

            // Elements that are not exposed items keep component ISN 0.
            int globalIsn = 0;
            if (item is IComponentExposedItem)
            {
                globalIsn = ((IComponentExposedItem)item).ComponentGlobalIsn;
            }

            // Every item that is not a header or folder must be an ITableElement; the cast throws
            // otherwise.
            ComponentElementReference componentElementReference =
                new ComponentElementReference(new ComplexIsn(magicObjectType, ((ITableElement)item).Isn, globalIsn));

            ComponentItemView componentItemView = new ComponentItemView(componentElementReference);
            componentItemView.ReferencedItem.ReferencedElementKey.Isn = ((ITableElement)item).Isn;
            if (item is IComponentExposedItem)
            {
                componentItemView.ReferencedItem.ReferencedElementKey.ComponentGlobalIsn = ((IComponentExposedItem)item).ComponentGlobalIsn;
            }
            return componentItemView;
        }

        protected override IEnumerable GetChildItems(object parentItem)
        {
            return this.Enumerator.GetChildItems(parentItem);
        }

        protected override IHierarchyTraversingEnumerator Enumerator
        {
            get { return componentItemHierarchyEnumerator; }
        }
    }
}
