/*
 * Opens a sort dialog built for the task that owns the property list; the current property value
 * is not used.
 */
using TorriMex.Common.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms.Dialog;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Sort;
using TorriMex.Studio.Property.PropertiesPresenters;
using System;
using System.ComponentModel;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors
{
    internal class SortUIEditor : UIEditorDialog
    {
        private Task task;
        private SortDialogBuilder sortDialogBuilder = new SortDialogBuilder();

        public SortUIEditor(IPropertyListContainer container, PropType propType)
            : base(container, propType)
        {
            // The container must be a TaskDetails; any other container makes this cast throw
            // InvalidCastException.
            task = ((TaskDetails)container).Task;
        }

        public override ISelectionDialog CreateSelectionDialog(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            return sortDialogBuilder.Build(task);
        }
    }
}
