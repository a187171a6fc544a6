/*
 * Lets the form's default button be picked from its controls, and locks the choice for tasks that
 * are neither online, rich client nor web client.
 */
using TorriMex.Studio.Utils;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
    public class FormDefaultButtonStrategy : ControlStrategy, IPropertyReadOnly
    {
        private FormPropertiesViewModel pvm;
        public FormDefaultButtonStrategy(FormPropertiesViewModel pvm, IPropertyListContainer container) : base(container, PropType.DefaultButton) 
        {
            this.pvm = pvm;
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = false;

            // With no task the property stays editable; the incoming default is not consulted.
            if (pvm.Task != null && !pvm.Task.IsTaskOnLine && !pvm.Task.IsTaskRichClient && !pvm.Task.IsTaskWebClient)
            {
                isReadOnly = true;
            }

            return isReadOnly;
        }

        public override bool Filter(object obj)
        {
            ControlData data = obj as ControlData;
            // Only named buttons are offered; for example, a button whose Name is empty is
            // filtered out.
            return data.IsButton && !string.IsNullOrEmpty(data.Name);
        }
    }
}
