/*
 * Opens the tags table selection dialog for the IO form supplied at construction; the current
 * property value is not passed on.
 */
using TorriMex.Common.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Forms.Dialog;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.IOForms;
using TorriMex.Studio.Property.PropertiesPresenters;
using System;
using System.ComponentModel;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors
{
    internal class TagsTableUIEditor : UIEditorDialog
    {
        /// <summary>
        /// The form whose tags table the dialog works on, fixed for the editor's lifetime.
        /// </summary>
        private IOForm parentForm;

        public TagsTableUIEditor(IPropertyListContainer container, PropType propType, IOForm parentForm)
            : base(container, propType)
        {
            this.parentForm = parentForm;
        }

        public override ISelectionDialog CreateSelectionDialog(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            return new SelectTagsTableDialog(parentForm);
        }
    }
}
