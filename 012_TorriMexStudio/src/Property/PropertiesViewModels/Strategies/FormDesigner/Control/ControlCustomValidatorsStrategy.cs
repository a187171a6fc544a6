/*
 * Handles a control's custom-validators entry. It edits the control's validator list in a dialog,
 * shows it through its own display converter, and asks before a reset throws away a list that
 * still holds validators.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Program.CustomValidators;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.Utils;
using System.Windows;
using TorriMex.Studio.Properties;
using System.ComponentModel;
using System.Drawing.Design;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlCustomValidatorsStrategy : ControlStrategyBase, IPropertyUIEditor, IPropertyDisplay, IConfirmResetPropertyData
    {
        /// <summary>
        /// Supplies the task and is also passed to the editor, so GetEditor needs it set by the
        /// constructor.
        /// </summary>
        private IPropertyListContainer container = null;
        public ControlCustomValidatorsStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list, IPropertyListContainer container)
            : base(pvm, list)
        {
            this.container = container;

        }

        public TypeConverter GetConverter()
        {
            return new CustomValidatorsDisplayConverter();
        }

        public UITypeEditor GetEditor()
        {

            Program.Task task = container.PropertiesViewModel.Task;

            CustomValidatorsList customValidatorscol = (CustomValidatorsList)list.GetPropertyValue(PropType.CustomValidators);

            // With no stored list, the dialog opens on a new empty list tied to the view model's
            // task.
            if (customValidatorscol == null)
                customValidatorscol = new CustomValidatorsList(task);

            return new CustomValidatorsUIEditor(new CustomValidatorsListDialogData(customValidatorscol, container.PropertiesViewModel.Task, list.Name), container);
        }

        public bool Confirm(object oldValue)
        {
            // A reset goes ahead by default. Null, a non-list value or an empty list all return
            // true without a prompt.
            bool retValue = true;
            CustomValidatorsList customValidatorscol = oldValue as CustomValidatorsList;
            if (customValidatorscol != null)
            {
                if (customValidatorscol.Count > 0)
                {
                    // Only a non-empty list prompts. With two validators, answering No returns
                    // false and the reset is cancelled.
                    if (MgMessageBox.ConfirmationBox(Resources.ConfirmDeleteCustomValidatorsList_s) == MessageBoxResult.No)
                        retValue = false;
                }
            }

            return retValue;
        }
    }
}
