/*
 * Abstract base shared by the form input and output task lines. Its data object is a
 * FormOperation, and FormOperationType reads through to it. A different value is passed to
 * OnPropertyChanged rather than assigned here, and setting the same value does nothing. The class
 * fixes the form property model, the localized type name and the FORM operation type, and builds a
 * new LogicFormOperationFactory on every read. Subclasses provide the data object and the
 * validation rules.
 */
using com.torrimex.util;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Property;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Program.Logic.Operation
{
    public abstract class LogicFormOperation : LogicTaskOperation
    {
        public LogicFormOperation(Task task, TaskLine parentTaskLine, Flw flw, int headerIsn)
            : base(task, parentTaskLine, flw, headerIsn)
        { }

        public com.torrimex.util.FormOperationType FormOperationType
        {
            get
            {
                return FormOperation.FormOperationType;
            }
            set
            {
                if (FormOperation.FormOperationType != value)
                {
                    OnPropertyChanged("FormOperationType", value);
                }
            }
        }

        public FormOperation FormOperation
        {
            get
            {
                // The cast expects each subclass's data object to be a FormOperation.
                return (FormOperation)this.dataObject;
            }
        }

        #region TaskLineAbs members

        public override ModelType PropertyListModel
        {
            get { return ModelType.TaskruleForm; }
        }

        public override PropertyWithBindingFactory PropertyFactory
        {
            get { return new LogicFormOperationFactory(this); }
        }

        public override string ObjectType
        {
            get { return Resources.Form_s; }
        }

        public override LogicOperationType GetLogicOperationType()
        {
            return LogicOperationType.FORM;
        }

        #endregion
    }
}
