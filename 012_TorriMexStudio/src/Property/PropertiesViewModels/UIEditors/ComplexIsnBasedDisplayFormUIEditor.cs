/*
 * Lets the user pick a display form of the current task and stores the choice as a ComplexIsn, not
 * a bare Isn. The base editor returns the picked form's Isn as an int. GetSelectedValue wraps it
 * in a ComplexIsn whose parent is a Program reference carrying the task's Isn.
 * CreateSelectionDialog works the other way, turning an existing ComplexIsn back into the form's
 * position among all forms so the dialog can preselect it.
 */
using System;
using System.ComponentModel;
using TorriMex.Common.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.Form;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors
{
    class ComplexIsnBasedDisplayFormUIEditor : DisplayFormUIEditor
    {
        public ComplexIsnBasedDisplayFormUIEditor(IPropertyListContainer container, PropType propType, Task task)
            : base(container, propType, task)
        {
        }

        public override object GetSelectedValue(ISelectionDialog selectionDialog)
        {
            // Isn of selected display form
            int displayFormIsn = (int) base.GetSelectedValue(selectionDialog);
            
            // For example, form Isn 7 in a task with Isn 12 becomes a None-typed ComplexIsn 7
            // whose parent is a Program ComplexIsn 12.
            ComplexIsn complexIsn = new ComplexIsn(MagicObjects.None, displayFormIsn);
            complexIsn.Parent = new ComplexIsn(MagicObjects.Program);
            complexIsn.Parent.Isn = task.Isn;
            return complexIsn;
        }

        public override ISelectionDialog CreateSelectionDialog(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Stays 0 when there is no current value or no display form of this task matches its
            // Isn.
            int formIsn = 0;
            
            // Display form derived from other display form
            if (value != null)
            {
                ComplexIsn parentComplexIsn = (ComplexIsn) value;
                // The lookup uses only the Isn of the current value, not its parent.
                FormData formData = (FormData) task.DisplayForms.DataElementCollection.ByIsn(parentComplexIsn.Isn);
                if (formData != null)
                {
                    formIsn= formData.AllFormsIndex;
                }
            }
            
            return SelectionDialogFactory.CreateDialog(formIsn, ZoomType.SelectDisplayForm, task, IsElementSelectable);
        }
    }
}
