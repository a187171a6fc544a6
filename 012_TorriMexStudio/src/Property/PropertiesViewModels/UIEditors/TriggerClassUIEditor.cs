/*
 * Opens the selection dialog that fits a trigger's type, taking the trigger from the property list
 * instead of from the value argument. The trigger supplies the zoom type, the object to preselect
 * and extra data, and task headers are excluded from selection.
 */
using TorriMex.Common.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Forms.Dialog;
using TorriMex.Studio.Program.IOForms;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Studio.Utils;
using System;
using System.ComponentModel;
using TorriMex.Studio.Project;
using TorriMex.Studio.Repositories.Programs;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors
{
    public class TriggerClassUIEditor : UIEditorDialog
    {
        private MagicPropListBase PropList
        {
            get
            {
                return container.PropList;
            }
        }

        public TriggerClassUIEditor(IPropertyListContainer container, PropType propType)
            : base(container, propType)
        {
        }

        public override ISelectionDialog CreateSelectionDialog(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Reads the current TriggerClass straight from the container's property list; the
            // value parameter is ignored.
            TriggerClass triggerClass = (TriggerClass)PropList.GetPropertyValue(propType);
            ZoomType zoomType = triggerClass.TriggerType.GetZoomType();
            object zoomedObject = triggerClass.UiEditorGetTriggerValueObject();
            object extraData = triggerClass.UiEditorGetExtraData();

            ISelectionDialog selectParentDialog =
                SelectionDialogFactory.CreateDialog(zoomedObject, zoomType, extraData, IsElementSelectable);
            return selectParentDialog;
        }

        protected override bool IsElementSelectable(object element)
        {
            // This override replaces the base filter passed to the factory, so task headers cannot
            // be picked and any other element can.
            if (element is TaskHeader)
            {
                return false;
            }

            return true;
        }
    }
}
