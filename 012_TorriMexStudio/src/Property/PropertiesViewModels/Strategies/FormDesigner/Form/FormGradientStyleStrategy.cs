/*
 * Gives the gradient style property of a form its display name, resolved by
 * PropertyUtils.GetSpecificPropertyName from the form's view model.
 */
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
    public class FormGradientStyleStrategy : FormStrategyBase, IPropertyName
    {
        public FormGradientStyleStrategy(TorriMex.Studio.DataElement.IPropertyListContainer container, FormPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list) { }

        public string GetPropertyName()
        {
            return PropertyUtils.GetSpecificPropertyName(viewModel, PropType.GradientStyle);
        }
    }
}
