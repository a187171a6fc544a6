/*
 * Handles a control's custom-properties entry. It opens a dialog editor on the control's current
 * list, shows the value through a dedicated display converter, and confirms a reset by reusing the
 * check on the form's custom-properties strategy, so forms and controls prompt alike.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.CustomProperties;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Control;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Utils;
using System.ComponentModel;
using System.Drawing.Design;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    public class ControlCustomPropertiesStrategy : ControlStrategyBase, IPropertyUIEditor, IPropertyDisplay, IConfirmResetPropertyData
    {
        /// <summary>
        /// Reaches the view model's task for the editor, and is also passed to the editor itself.
        /// </summary>
        private IPropertyListContainer container;

        public ControlCustomPropertiesStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list, IPropertyListContainer container)
            : base(pvm, list) { this.container = container; }

        /// <summary>
        /// Explicit interface implementations, so GetEditor and GetConverter are reachable only
        /// through IPropertyUIEditor and IPropertyDisplay references.
        /// </summary>
        UITypeEditor IPropertyUIEditor.GetEditor()
        {
            Program.Task task = container.PropertiesViewModel.Task;
            CustomPropertiesList customPropertiesCol = (CustomPropertiesList)list.GetPropertyValue(PropType.CustomProperties);
            // A control with no list yet gets a new empty list bound to the current task, so the
            // dialog data is never built on null.
            if (customPropertiesCol == null)
                customPropertiesCol = new CustomPropertiesList(task);
            return new CustomPropertiesUIEditor(new CustomPropertiesListDialogData(customPropertiesCol, container.PropertiesViewModel.Task, list.Name), container);
        }

        TypeConverter IPropertyDisplay.GetConverter()
        {
            return new CustomPropertiesDisplayConverter();
        }

        public bool Confirm(object oldValue)
        {
            // A value that is not a CustomPropertiesList reaches the form helper as null through
            // the as cast.
            return FormCustomPropertiesStrategy.ConfirmDeleteCustomProperty(oldValue as CustomPropertiesList);
        }
    }
}
