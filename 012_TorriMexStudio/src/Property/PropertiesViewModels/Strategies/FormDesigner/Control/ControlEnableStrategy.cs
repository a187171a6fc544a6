/*
 * Handles the Enabled property. PropertyUtils supplies the grid label for the current view model,
 * and the property is hidden on rich text controls.
 */
using TorriMex.Common.Utils;
using TorriMex.Studio.Property.PropertiesViewModels;
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlEnableStrategy : ControlStrategyBase, IPropertyName, IPropertyVisible

    {
        /// <summary>
        /// This constructor takes the list before the view model, the reverse of the other
        /// strategies here.
        /// </summary>
        public ControlEnableStrategy(MagicPropListBase list, ControlPropertiesViewModel pvm)
            : base( pvm, list)
        {
        }

        public string GetPropertyName()
        {
            return  PropertyUtils.GetSpecificPropertyName(viewModel, PropType.Enabled);
           
        }

        public bool IsVisible(bool defaultVisibility)
        {
            // All other controls keep the caller's default visibility.
            if (list.IsRichText())
            {
                return false;
            }
            return defaultVisibility;
        }
    }
}
