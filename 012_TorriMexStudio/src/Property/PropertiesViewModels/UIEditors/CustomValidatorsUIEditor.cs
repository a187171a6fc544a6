/*
 * Edits custom validators through their list dialog, which works directly on the dialog data
 * passed in. The constructor clones the validators list first. GetOriginalReturnValue returns that
 * clone, the list as it stood when the editor was created, and not whatever the dialog has since
 * changed.
 */
using TorriMex.Studio.Forms.Dialog.ZoomOldDialogWindow;
using TorriMex.Studio.Program.CustomValidators;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Studio.DataElement;
using TorriMex.Common.Forms;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors
{
    class CustomValidatorsUIEditor : UIEditorDialog
    {
        /// <summary>
        /// Passed as is to each dialog this editor creates.
        /// </summary>
        CustomValidatorsListDialogData customValidatorsListDialogData;
        CustomValidatorsList saveUserPropertiesList;

        public CustomValidatorsUIEditor(CustomValidatorsListDialogData sendCustomValidatorsListDialogData,
                                                               IPropertyListContainer container)
            : base(container, PropType.CustomValidators)
        {
            this.customValidatorsListDialogData = sendCustomValidatorsListDialogData;
            // The clone is cast to CustomValidatorsList, so Clone must return that type.
            saveUserPropertiesList = (CustomValidatorsList)sendCustomValidatorsListDialogData.CustomValidatorsListManager.CustomValidatorsList.Clone();
        }

        protected override object GetOriginalReturnValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            return saveUserPropertiesList;
        }

        public override ISelectionDialog CreateSelectionDialog(ITypeDescriptorContext context,
                                                          IServiceProvider provider,
                                                          object value)
        {
            return new CustomValidatorsListDialog(customValidatorsListDialogData);
        }
    }
}
