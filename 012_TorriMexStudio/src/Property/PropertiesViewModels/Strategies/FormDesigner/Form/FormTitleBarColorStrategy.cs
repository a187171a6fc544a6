/*
 * Handles the title bar color of a form. The color editor from FormColorStrategyBase starts on the
 * current TitleBarColor, and the property is hidden on forms of the main program.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Control;
using TorriMex.Studio.Program.CustomProperties;
using System.Drawing.Design;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.Program;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Utils;
using System.Windows;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
    class FormTitleBarColorStrategy : FormColorStrategyBase, IPropertyVisible
    {
        public override long SelectedColorIndex
        {
            get { return list.TitleBarColor; }
        }

        public FormTitleBarColorStrategy(IPropertyListContainer container, FormPropertiesViewModel pvm, MagicPropListBase list)
            : base(container, pvm, list, PropType.TitleBarColor) { }

        public bool IsVisible(bool defaultVisibility)
        {
            // container is the field set by FormColorStrategyBase; outside the main program the
            // grid's default visibility applies.
            if (container.PropertiesViewModel.Task.IsMainProgram)
            {
                return false;
            }

            return defaultVisibility;
        }
    }
}
