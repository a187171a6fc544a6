/*
 * Form operation for dynamic output, storing the form page setting in the native mode character
 * after the FormOperation base has copied the offset, device and form. The FormPage setter
 * notifies only on an actual change, while loading writes the field directly and raises no
 * notification.
 */
using TorriMex.Studio.Bridge;
using com.torrimex.util;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Program
{
    /// <summary>
    /// Class that holds properties of the Form Output Operation link.
    /// </summary>
    public class FormOutputOperation : FormOperation
    {
        private FormPage formPage;

        public FormOutputOperation(Task task)
            : base(task)
        {
        }

        [PropertyUsedInHashCode]
        public override FormPage FormPage
        {
            get
            {
                return formPage;
            }

            set
            {
                if (formPage != value)
                {
                    formPage = value;
                    OnPropertyChanged("FormPage");
                }
            }
        }

        public override FormOperationType FormOperationType
        {
            get
            {
                return FormOperationType.OutputDynamic;
            }
        }

        protected override void ConvertFromDllElement(StudioDllWrapper.FORM_OPERATION_ITEM dllElement)
        {
            base.ConvertFromDllElement(dllElement);
            // The shared native mode field is read as a FormPage here, whereas the input operation
            // reads the same field as a FormDelimiter.
            formPage = (FormPage)dllElement.mode;
        }

        protected override void ConvertToDllElement(StudioDllWrapper.FORM_OPERATION_ITEM dllElement)
        {
            base.ConvertToDllElement(dllElement);
            dllElement.mode = (char)formPage;
        }
    }
}
