/*
 * Enumerates a repository as a tree. When a component header is given, that header is the only
 * root and the repository's elements are its children. Without a header, it behaves like the base
 * repository enumerator.
 */
using System.Collections;
using System.Collections.Generic;

using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property;
using TorriMex.Studio.Repositories;
using TorriMex.Studio.Repositories.CRR;


namespace TorriMex.Studio.Utils
{
    class ComponentItemHierarchyEnumerator : RepositoryHierarchyEnumerator
    {
        private ComponentHeader componentHeader;

        public ComponentItemHierarchyEnumerator(RepositoryBase repository, ComponentHeader componentHeader)
            : base(repository)
        {
            this.componentHeader = componentHeader;
        }

        protected override List<ITableElement> GetRootElements()
        {
            List<ITableElement> list = new List<ITableElement>();
            // A null header falls back to the base enumerator's roots.
            if (componentHeader != null)
            {
                list.Add(componentHeader);
            }
            else
            {
                list = base.GetRootElements();
            }
            return list;
        }

        public override IEnumerable GetChildItems(object item)
        {
            if (item is ComponentHeader)
            {
                // Any ComponentHeader item, not only the root one, gets the enumerator's full
                // elements list as its children.
                return this.elements;
            }
            return base.GetChildItems(item);
        }

    }
}
