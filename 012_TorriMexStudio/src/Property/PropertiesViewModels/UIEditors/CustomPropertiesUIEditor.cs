/*
 * Edits a line's custom properties through the custom properties list dialog, which works on the
 * dialog data handed to the constructor. A clone of the list is taken when the editor is built.
 * GetOriginalReturnValue hands that clone back as the original value, so it reflects the list as
 * it was before any dialog edits. LoadTaskIfNeeded, DialogClosed and UnLoadTaskIfNeeded have empty
 * bodies, so opening and closing the dialog run no extra steps here.
 */
using TorriMex.Studio.Forms.Dialog.ZoomOldDialogWindow;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.CustomProperties;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Studio.DataElement;
using TorriMex.Common.Forms;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.Form;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors
{
    class CustomPropertiesUIEditor : UIEditorDialog
    {
        #region Priavte Memebers

        /// <summary>
        /// Shared with the dialog, which edits the list it holds.
        /// </summary>
        CustomPropertiesListDialogData customPropertiesListDialogData;
        /// <summary>
        /// Clone taken at construction; GetOriginalReturnValue returns it unchanged.
        /// </summary>
        CustomPropertiesList saveUserProprtiesList;

        #endregion
        #region Public Methods

        public CustomPropertiesUIEditor(CustomPropertiesListDialogData sendCustomPropertiesDialogData,
                                                               IPropertyListContainer container)
            : base(container, PropType.CustomProperties)
        {
            this.customPropertiesListDialogData = sendCustomPropertiesDialogData;
            // The clone is cast to CustomPropertiesList, so Clone must return that type.
            saveUserProprtiesList = (CustomPropertiesList)sendCustomPropertiesDialogData.CustomPropertiesList.customPropertiesList.Clone();
        }


        public override ISelectionDialog CreateSelectionDialog(ITypeDescriptorContext context,
                                                          IServiceProvider provider,
                                                          object value)
        {
            LoadTaskIfNeeded();
            return new CustomPropertiesListDialog(customPropertiesListDialogData);
        }

        void LoadTaskIfNeeded()
        {
        }

        public override void DialogClosed (bool wasChanged)
        {
        }

        protected override object GetOriginalReturnValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
           return saveUserProprtiesList;
        }

        void UnLoadTaskIfNeeded()
        {

        }
        #endregion
    }
}
