/*
 * Property editor that picks controls through the shared selection-dialog factory in
 * control-selection zoom mode, using the container and the filter predicate given at construction.
 */
using TorriMex.Common.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Studio.Repositories.Programs;
using System;
using System.ComponentModel;
using System.Linq;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors
{
    class ControlUIEditor : UIEditorDialog
    {
        private Task task;
        /// <summary>
        /// Passed unchanged to SelectionDialogFactory.CreateDialog with each dialog it creates.
        /// </summary>
        private Predicate<object> filter;

        public ControlUIEditor(IPropertyListContainer container, PropType propType, Task task, Predicate<object> filter)
            : base(container, propType)
        {
            this.task = task;
            this.filter = filter;
        }
        
        public override ISelectionDialog CreateSelectionDialog(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            // At that point we do not have any open dialog from OUR code
            return Project.SelectionDialogFactory.CreateDialog(value, Project.ZoomType.SelectControls, this.container, filter);            
        }
    }
}
