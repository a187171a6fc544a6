/*
 * Opens a secondary property grid for a property whose value is itself a list of properties, or
 * reports an error when that list is empty.
 */
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms.Dialog;
using TorriMex.Studio.Property.PropertiesPresenters;
using System;
using System.ComponentModel;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors
{
    public class SecondaryPropertyGridUIEditor : UIEditorDialog
    {
        public SecondaryPropertyGridUIEditor(IPropertyListContainer container, PropType propType)
            : base(container, propType)
        {
        }

        public override ISelectionDialog CreateSelectionDialog(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            SecondaryPropertiesContainer secondaryPropListContainer = new SecondaryPropertiesContainer(container, (PropType)propType);

            // With no property lines there is nothing to edit, so an error box is shown and null
            // is returned instead of a dialog.
            if (secondaryPropListContainer.PropertiesViewModel.PropLines.Count > 0)
            {
                return new SecondaryPropertyListSelectionDialog(context, secondaryPropListContainer);
            }
            
            Utils.MgMessageBox.ErrorBox("Cannot load information for this object");
            return null;
        }
    }
}
