/*
 * Opens a subtask selection dialog for a subtask property of the given task, choosing the dialog
 * kind from the property type.
 */
using TorriMex.Common.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms.Dialog;
using TorriMex.Studio.Program;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property.PropertiesPresenters;
using System;
using System.ComponentModel;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors
{
    public class SubtaskUIEditor : UIEditorDialog
    {
        private Task task;

        public SubtaskUIEditor(IPropertyListContainer container, PropType propType, Task task)
            : base(container, propType)
        {
            this.task = task;
        }

        public override ISelectionDialog CreateSelectionDialog(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
        {
            ZoomType zoomType = ZoomType.SelectSubtask;

            PropType propTypeWithUIEditorSet = (PropType)propType;

            // Only PrgtskNum switches to the ComplexIsnBasedSelectSubtask zoom; every other
            // property type keeps SelectSubtask. The current value and IsElementSelectable are
            // passed to the factory unchanged.
            if (propTypeWithUIEditorSet == PropType.PrgtskNum)
            {
                zoomType = ZoomType.ComplexIsnBasedSelectSubtask;
            }

            return SelectionDialogFactory.CreateDialog(value, zoomType, task, IsElementSelectable);
        }
    }
}
