/*
 * Property-grid editor that opens the print attribute pick list with text search and preselects
 * the attribute whose display index it received at construction.
 */
using System;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Studio.Environment;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property;
using System.ComponentModel;
using TorriMex.Common.Forms;
using TorriMex.Studio.Forms.Dialog.Filters;

namespace TorriMex.Studio.Program.IOForms.PickList
{
    class PrintAttributeSelectionUIEditor : UIEditorDialog
	{
		private long printAttributeDisplayIndex; // The Display Index of the PrintAttribute

        public PrintAttributeSelectionUIEditor(IPropertyListContainer container, PropType propType, long printAttributeDisplayIndex)
            : base(container, propType)
		{
			this.printAttributeDisplayIndex = printAttributeDisplayIndex;
		}
        public override ISelectionDialog CreateSelectionDialog(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Each call builds a new dialog and a new TextSearchFilterFactory; the context,
            // provider and value arguments are not used.
            return new PrintAttributeSelectionDialog((int)printAttributeDisplayIndex, new TextSearchFilterFactory());
        }
    }
}
