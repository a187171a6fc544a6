/*
 * Edits properties that reference an IO form or IO device of a task, converting between the stored
 * ReferencedKey and the display index the selection dialog uses. Both methods choose the kind of
 * reference from the property type: Form, HeaderForm and FooterForm map to IO form references, and
 * Io maps to IO device references. CreateSelectionDialog builds a reference from the current key
 * to get its display index. GetSelectedValue builds an empty reference, sets the picked index and
 * returns the resulting key.
 */
using System;
using System.ComponentModel;
using TorriMex.Common.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Forms.Dialog;
using TorriMex.Studio.Program;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Repositories.Programs;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors
{
    internal class TaskElementReferenceUIEditor : UIEditorDialog
    {
        private Task task;

        public TaskElementReferenceUIEditor(IPropertyListContainer container, PropType propType, Task task)
            : base(container, propType)
        {
            this.task = task;
        }

        public override ISelectionDialog CreateSelectionDialog(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            TaskElementReference referencedElement = null;
            ZoomType elementType = ZoomType.Undefined;
            // Only these four property types create a reference, and referencedElement is
            // dereferenced after the switch, so the editor must only be attached to them.
            switch ((PropType)propType)
            {
                case PropType.Form:
                case PropType.HeaderForm:
                case PropType.FooterForm:
                    {
                        // value is cast to ReferencedKey, so a value of any other type throws
                        // InvalidCastException.
                        referencedElement = task.CreateIOFormReference((ReferencedKey)value);
                        elementType = ZoomType.SelectIoForm;
                    }
                    break;

                case PropType.Io:
                    {
                        referencedElement = task.CreateIODeviceReference((ReferencedKey)value);
                        elementType = ZoomType.SelectIoDevice;
                    }
                    break;
            }
            return SelectionDialogFactory.CreateDialog(referencedElement.DisplayIndex, elementType, task, IsElementSelectable);
        }

        public override object GetSelectedValue(ISelectionDialog selectionDialog)
        {
            int selectedIndex = (int)base.GetSelectedValue(selectionDialog);
            TaskElementReference referencedElement = null;
            switch ((PropType)propType)
            {
                case PropType.Form:
                case PropType.HeaderForm:
                case PropType.FooterForm:
                    {
                        // The parameterless overload gives a blank reference; its key is read only
                        // after DisplayIndex is assigned below.
                        referencedElement = task.CreateIOFormReference();
                    }
                    break;

                case PropType.Io:
                    {
                        referencedElement = task.CreateIODeviceReference();
                    }
                    break;
            }

            referencedElement.DisplayIndex = selectedIndex;

            return referencedElement.ReferencedElementKey;
        }
    }
}
