/*
 * Property editor for choosing a task's display form. The property stores an isn while the dialog
 * works with display indices. CreateSelectionDialog turns the current isn into a display index for
 * the dialog, and GetSelectedValue turns the chosen index back into an isn through the task's
 * display-form collection.
 */
using System;
using System.ComponentModel;
using System.Linq;
using TorriMex.Common.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Project;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors
{
    class DisplayFormUIEditor : UIEditorDialog
    {
        protected Task task;
        public DisplayFormUIEditor(IPropertyListContainer container, PropType propType, Task task)
            : base(container, propType)
        {
            this.task = task;
        }

        protected override bool IsElementSelectable(object element)
        {
            // Task headers are selectable in addition to whatever the base rule accepts.
            return element is TaskHeader || base.IsElementSelectable(element);
        }

        public override Object GetSelectedValue(ISelectionDialog selectionDialog)
        {
            // The base class returns the chosen display index; it is cast to int before
            // conversion.
            int dfIdx = (int)base.GetSelectedValue(selectionDialog);
            return this.task.DisplayForms.DataElementCollection.DisplayIdx2Isn(dfIdx);
        }

        public override ISelectionDialog CreateSelectionDialog(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            // At that point we do not have any open dialog from OUR code
            return SelectionDialogFactory.CreateDialog(this.task.DisplayForms.DataElementCollection.Isn2DisplayIdx((int)value), ZoomType.SelectDisplayForm, this.task, IsElementSelectable);
        }
    }
}
