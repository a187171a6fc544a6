/*
 * Handles the check box main style property. Owner-drawn controls are forced to the check-box
 * style and locked, and choosing the button style turns Multiline off.
 */
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlCheckBoxMainStyleStrategy : ControlStrategyBase, ISetPropertyData, IPropertyReadOnly
    {
        public ControlCheckBoxMainStyleStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list)
        {
            // The style is forced at construction, so an owner-drawn control already holds the
            // CheckBox style when IsReadOnly locks it.
            if (list.IsPropertyExistsInModel(PropType.OwnerDrawn) && list.OwnerDrawn)
                list.CheckboxMainStyle = com.torrimex.util.CheckboxMainStyle.CheckBox;
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            return list.IsPropertyExistsInModel(PropType.OwnerDrawn) && list.OwnerDrawn;
        }

        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            // newValue is cast directly, so it must be a CheckboxMainStyle. Styles other than
            // Button leave Multiline unchanged.
            if ((com.torrimex.util.CheckboxMainStyle)newValue == com.torrimex.util.CheckboxMainStyle.Button)
                list.Multiline = false;
        }
    }
}
