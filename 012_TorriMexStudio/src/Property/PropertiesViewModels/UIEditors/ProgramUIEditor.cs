/*
 * Picks a program from all programs for a property that references one. The current value, if any,
 * is a ComplexIsn. It is wrapped in a program reference only to get its display index, which the
 * selection dialog gets together with the base editor's selectability check and a supported-object
 * filter.
 */
using TorriMex.Common.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms.Dialog;
using TorriMex.Studio.Forms.Dialog.Filters;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;
using System;
using System.ComponentModel;
using System.Windows;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors
{
    public class ProgramUIEditor : RepositoryUIEditor
    {
        private MagicPropListBase list;

        public ProgramUIEditor(IPropertyListContainer container, PropType propType)
            : base(container, propType, MagicObjects.Program)
        {
            this.list = container.PropList;
            
        }

        public override ISelectionDialog CreateSelectionDialog(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // With a null value the reference keeps no key, and its display index goes to the
            // dialog as is.
            ComponentElementReference propValue = new ComponentElementReference(MagicObject);

            if (value != null)
            {
                // A non-null value must be a ComplexIsn or this cast throws.
                propValue.ReferencedElementKey = (ComplexIsn)value;
            }

            return new ComponentsSupportedProgramsSelectionDialog(ZoomType.SelectAllPrograms, propValue.DisplayIndex, IsElementSelectable, new ComponentSupportedMagicObjectFilterFactory(ZoomType.SelectAllPrograms, true, false));
        }
    }
}
