/*
 * Lets a form's custom properties be edited through a dialog and shown with a custom converter,
 * and asks the user before a non-empty custom properties list is reset. The editor works on the
 * list already stored on the form, or on a fresh empty one bound to the current task, and passes
 * the form name along. ConfirmDeleteCustomProperty is static, so the prompt can be called without
 * an instance.
 */
using System.ComponentModel;
using System.Drawing.Design;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Control;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.Program.CustomProperties;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Utils;
using System.Windows;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
    public class FormCustomPropertiesStrategy : FormStrategyBase, IPropertyUIEditor, IPropertyDisplay, IConfirmResetPropertyData
    {
        private IPropertyListContainer container;

        public FormCustomPropertiesStrategy(FormPropertiesViewModel pvm, MagicPropListBase list, IPropertyListContainer container) : base(pvm, list) 
        {
            this.container = container;
        }

        UITypeEditor IPropertyUIEditor.GetEditor()
        {
            Task task = container.PropertiesViewModel.Task;

            // GetPropertyValue returns an object; a null result means the form holds no custom
            // properties list yet.
            TorriMex.Studio.Program.CustomProperties.CustomPropertiesList customPropertiesList = (TorriMex.Studio.Program.CustomProperties.CustomPropertiesList)list.GetPropertyValue(PropType.CustomProperties);

            if (customPropertiesList == null) 
            { 
                // The new list is built only for the editor and is not written back to the form
                // here.
                customPropertiesList = new TorriMex.Studio.Program.CustomProperties.CustomPropertiesList(task); 
            }
            
            return new CustomPropertiesUIEditor(new CustomPropertiesListDialogData(customPropertiesList, container.PropertiesViewModel.Task, this.list.FormName), container);
        }

        TypeConverter IPropertyDisplay.GetConverter()
        {
            return new CustomPropertiesDisplayConverter();
        }

        public bool Confirm(object oldValue)
        {
            // oldValue is the value about to be discarded; anything that is not a
            // CustomPropertiesList becomes null and confirms without asking.
            return FormCustomPropertiesStrategy.ConfirmDeleteCustomProperty(oldValue as CustomPropertiesList);
        }

        public static bool ConfirmDeleteCustomProperty(CustomPropertiesList customPropertiesList)
        {
            bool returnValue = true;
            // A missing or empty list is reset without a prompt. Only a list with at least one
            // entry asks the user, and only an explicit No cancels the reset.
            if (customPropertiesList != null && customPropertiesList.Count > 0)
            {
                MessageBoxResult result = MgMessageBox.ConfirmationBox(Studio.Properties.Resources.ConfirmDeleteCustomPropertiesList_s);
                if (result == MessageBoxResult.No)
                {
                    returnValue = false;
                }
            }

            return returnValue;
        }
    }
}
