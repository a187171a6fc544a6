/*
 * Property editor for the dataview control fields property type. When the property is edited, it
 * opens a DataviewControlFieldsDialog built on the property list container given to the base
 * class.
 */
using System.ComponentModel;
using System;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Common.Forms;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Program.Forms.DataviewControlFieldsEditor
{
    internal class DataviewControlFieldsUIEditor : UIEditorDialog
    {
        public DataviewControlFieldsUIEditor(IPropertyListContainer container)
            :base(container, PropType.DataviewcontrolFields)
        {
        }

        public override ISelectionDialog CreateSelectionDialog(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            return new DataviewControlFieldsDialog(container);
        }
    }
}
