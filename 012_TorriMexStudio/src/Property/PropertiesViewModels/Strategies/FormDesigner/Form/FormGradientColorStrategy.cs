/*
 * Handles the gradient color of a form. The color editor from FormColorStrategyBase opens on the
 * current GradientColor, the field is locked while no gradient style is chosen, and its display
 * name comes from PropertyUtils for this view model.
 */
using System.Drawing.Design;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Control;
using TorriMex.Studio.Utils;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Form;
using System.Windows;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
    public class FormGradientColorStrategy : FormColorStrategyBase, IPropertyReadOnly, IPropertyName
    {
        public override long SelectedColorIndex
        {
            get { return list.GradientColor; }
        }

        public FormGradientColorStrategy(TorriMex.Studio.DataElement.IPropertyListContainer container, FormPropertiesViewModel pvm, MagicPropListBase list)
            : base(container, pvm, list, PropType.GradientColor) { }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = false;
            // GradientStyle.No locks the field; any other style makes it editable, regardless of
            // the incoming default.
            if (list.GradientStyle == com.torrimex.util.GradientStyle.No)
            {
                isReadOnly = true;
            }

            return isReadOnly;
        }

        public string GetPropertyName()
        {
            return PropertyUtils.GetSpecificPropertyName(viewModel, PropType.GradientColor);
        }
    }
}
