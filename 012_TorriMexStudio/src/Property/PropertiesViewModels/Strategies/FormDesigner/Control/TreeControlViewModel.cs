/*
 * Tree controls report a change to Format as not affecting their appearance. Any other property is
 * left to the base ControlPropertiesViewModel.
 */
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class TreeControlViewModel : ControlPropertiesViewModel
    {
        public TreeControlViewModel(IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        {
        }

        public override bool AffectAppearance(PropType propType)
        {
            if (propType == PropType.Format)
            {
                return false;
            }

            return base.AffectAppearance(propType);
        }
    }
}
