/*
 * Hierarchy item for component pickers. It wraps a header or folder directly, or wraps a
 * ComponentElementReference whose resolved element becomes the item's data while the reference
 * itself is kept in ReferencedItem.
 */
using TorriMex.Studio.Repositories;
using TorriMex.Studio.Repositories.CRR;
using TorriMex.Studio.Validation;

namespace TorriMex.Studio.Utils
{

    public class ComponentItemView : ValidatableItemView
    {
        public ComponentElementReference ReferencedItem { get; set; }

        public ComponentItemView(object data)
            : base(data is ComponentElementReference ? ((ComponentElementReference)data).ReferencedElement : data)
        {
            // Null when the data is not a ComponentElementReference.
            ReferencedItem = data as ComponentElementReference;
        }

        public override bool IsHeader
        {
            get
            {
                return Data is Folder || Data is ComponentHeader;
            }
        }
    }
}
