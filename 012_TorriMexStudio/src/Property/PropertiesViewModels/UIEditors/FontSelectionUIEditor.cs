/*
 * Opens the font selection dialog for a font property, passing the current font index and a
 * text-search filter factory.
 */
using TorriMex.Common.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms.Dialog.Filters;
using TorriMex.Studio.Property.PropertiesPresenters;
using System;
using System.ComponentModel;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors
{
    internal class FontSelectionUIEditor : UIEditorDialog
    {
        public FontSelectionUIEditor(IPropertyListContainer container, PropType propType)
            : base(container, propType)
        {
        }

        public override ISelectionDialog CreateSelectionDialog(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            // The value arrives as a boxed long, so it is unboxed before being narrowed to int. A
            // null value starts the dialog at index 0.
            return new TorriMex.Studio.Forms.Dialog.Font.SelectFontDialog(value != null ? (int)((long)value) : 0, new TextSearchFilterFactory(), provider);
        }
    }
}
