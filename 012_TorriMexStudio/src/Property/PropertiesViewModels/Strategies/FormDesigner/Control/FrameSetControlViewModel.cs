/*
 * Gives frame set controls their own appearance rule. A change to PrgtskNum, SubformType or Model
 * is reported as not affecting appearance, and every other property falls back to the base view
 * model's answer.
 */
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class FrameSetControlViewModel : ControlPropertiesViewModel
    {
        public FrameSetControlViewModel(IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        {
        }

        public override bool AffectAppearance(PropType propType)
        {
            if (propType == PropType.PrgtskNum ||
                propType == PropType.SubformType || 
                propType == PropType.Model)
            {
                return false;
            }

            return base.AffectAppearance(propType);
        }
    }
}
