/*
 * Base for a task's form input and output operations, holding IO device and form references
 * created from the task plus an offset, a delimiter character and overridable page and delimiter
 * settings. Its conversion methods copy only the offset and the two references; subclasses call
 * them first and then map the shared native mode field themselves, each reading it as its own
 * enum.
 */
using TorriMex.Studio.Bridge;
using com.torrimex.util;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Program
{
    public abstract class FormOperation : TaskTableDataElementBase<StudioDllWrapper.FORM_OPERATION_ITEM>
    {
        public TaskElementReference ioDevice;
        public TaskElementReference ioForm;
        protected char mode;

        public FormOperation(Task task)
            : base(task)
        {
            // Both references come from the owning task, so they are set from the start and the
            // read-only properties below return them.
            ioDevice = task.CreateIODeviceReference();
            ioForm = task.CreateIOFormReference();
        }

        public override int Isn { get; set; }

        public override int HeaderIsn { get; set; }

        [PropertyUsedInHashCode]
        public TaskElementReference IOForm
        {
            get
            {
                return ioForm;
            }
        }

        [PropertyUsedInHashCode]
        public TaskElementReference IODevice
        {
            get
            {
                return ioDevice;
            }
        }

        [PropertyUsedInHashCode]
        public int Offset { get; set; }

        [PropertyUsedInHashCode]
        public char DelimiterChar { get; set; }

        /// <summary>
        /// Plain auto-properties here; the output operation overrides FormPage and the input
        /// operation overrides FormDelimiter, each with a backing field and change notification.
        /// </summary>
        [PropertyUsedInHashCode]
        public virtual FormPage FormPage { get; set; }

        [PropertyUsedInHashCode]
        public virtual FormDelimiter FormDelimiter { get; set; }

        protected override void ConvertFromDllElement(StudioDllWrapper.FORM_OPERATION_ITEM dllElement)
        {
            Offset = dllElement.offset;
            IODevice.ConvertFromDllElement(dllElement.ioDevice);
            IOForm.ConvertFromDllElement(dllElement.ioForm);
        }

        protected override void ConvertToDllElement(StudioDllWrapper.FORM_OPERATION_ITEM dllElement)
        {
            dllElement.offset = Offset;
            IODevice.ConvertToDllElement(ref dllElement.ioDevice);
            IOForm.ConvertToDllElement(ref dllElement.ioForm);
        }

        /// <summary>
        /// Fixed for each subclass: InputDynamic for the input operation and OutputDynamic for the
        /// output operation.
        /// </summary>
        public abstract FormOperationType FormOperationType { get; }
    }
}
