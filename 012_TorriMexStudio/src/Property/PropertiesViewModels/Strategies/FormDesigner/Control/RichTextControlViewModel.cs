/*
 * Rich text controls report a change to Text as affecting their appearance. Every other property
 * is judged by the base ControlPropertiesViewModel.
 */
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class RichTextControlViewModel : ControlPropertiesViewModel
    {
        public RichTextControlViewModel(IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        {
        }

        public override bool AffectAppearance(PropType propType)
        {
            if (propType == PropType.Text)
            {
                return true;
            }

            return base.AffectAppearance(propType);
        }
    }
}
