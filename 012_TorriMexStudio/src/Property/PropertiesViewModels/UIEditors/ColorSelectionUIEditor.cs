/*
 * Property editor that opens a colour picker preselected at the colour display index given at
 * construction, with a text-search filter.
 */
using TorriMex.Common.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms.Dialog.Color;
using TorriMex.Studio.Forms.Dialog.Filters;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesPresenters;
using System;
using System.ComponentModel;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors
{
    class ColorSelectionUIEditor : UIEditorDialog
    {
        private long colorDisplayIndex;
        public ColorSelectionUIEditor(IPropertyListContainer container, PropType propType, long colorDisplayIndex)
            : base(container, propType)
        {
            this.colorDisplayIndex = colorDisplayIndex;
        }

        public override ISelectionDialog CreateSelectionDialog(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // The long index is narrowed to int for the dialog.
            return new SelectColorDialog((int)colorDisplayIndex, new TextSearchFilterFactory(), provider);
        }
    }
}
