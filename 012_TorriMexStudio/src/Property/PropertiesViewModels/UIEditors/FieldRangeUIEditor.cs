/*
 * Property editor that opens the field-ranges dialog for the control whose property list is being
 * edited.
 */
using System;
using System.ComponentModel;
using TorriMex.Common.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Studio.Program.FieldRange;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Forms;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors
{
    class FieldRangeUIEditor : UIEditorDialog
    {
        public FieldRangeUIEditor(IPropertyListContainer container, PropType propType)
            : base(container, propType)
        {
        }

        public override ISelectionDialog CreateSelectionDialog(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            // The as cast gives null when the container is not ControlData, and that null is
            // passed to the dialog.
            ControlData conData = this.container as ControlData;
            return new SelectFldRangesDialog(conData); 
        }
    }
}
