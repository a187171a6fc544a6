/*
 * Specializes the call operation into an invoke line. It narrows the call-mode choices to six
 * modes, reports itself as the Invoke operation type with the external-call property list model,
 * and uses its own property factory. It can also build the parameter selection dialog used for
 * web-service arguments.
 */
using System.Collections.Generic;
using System.Linq;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.DataElement;
using TorriMex.Common.Forms;
using TorriMex.Studio.Utils.Converters;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Properties;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Property.PropertiesViewModels;
using com.torrimex.util;

namespace TorriMex.Studio.Program.Logic.Operation
{
    public class LogicInvokeOperation : LogicCallOperation
    {
        public LogicInvokeOperation(Task task, TaskLine parentTaskLine, Flw flw, int headerIsn) :
            base(task, parentTaskLine, flw, headerIsn){}


        public override string ObjectType
        {
            get
            {
                return Resources.Invoke_s;
            }
        }

        public override EnumDisplayer CallOperationModeComboBoxItems
        {
            get
            {
                // The modes appear in the combo box in the order they are added here.
                var items = new List<object>();
                items.Add(CallOperationMode.Call);
                items.Add(CallOperationMode.DotNet);
                items.Add(CallOperationMode.ComObject);
                items.Add(CallOperationMode.RemoteProgram);
                items.Add(CallOperationMode.WebService);
                items.Add(CallOperationMode.Cabinet);

                return TaskUtils.CreateEnumDisplayer(typeof(CallOperationMode), items);
            }
        }

        public override LogicOperationType GetLogicOperationType()
        {
            return LogicOperationType.Invoke;
        }

        public override ModelType PropertyListModel
        {
            get
            {
                return ModelType.TaskruleCallExt;
            }
        }

       
        public override PropertyWithBindingFactory PropertyFactory
        {
            get
            {
                // A new factory is built on each read, and none is kept between reads.
                return new LogicInvokeOperationFactory(this);
            }
        }

        /// <summary>
        /// Builds the dialog from a ZoomOldParameterUIEditor bound to this line's Parameters
        /// property and the task's logic handle, and passes null for all three arguments of
        /// CreateSelectionDialog.
        /// </summary>
        public ISelectionDialog GetWebSArgumentsSelectionDialog()
        {
            //In order to create selection dialog that's usable we use it from ZoomUIEditor
            return new ZoomOldParameterUIEditor(base.PropList, this, PropType.Parameters, this.Task.LogicHandle).CreateSelectionDialog(null, null, null);
        }
    }
}
