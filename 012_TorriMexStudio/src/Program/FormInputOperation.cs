/*
 * Form operation for dynamic input, storing the delimiter mode in the native mode character and
 * the delimiter character next to it. Loading and saving first let the FormOperation base copy the
 * offset, device and form, and then read or write these two fields, so here the native mode field
 * means a FormDelimiter value.
 */
using TorriMex.Studio.Bridge;
using com.torrimex.util;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Program
{
    /// <summary>
    /// Class that holds properties of the Form Input Operation link.
    /// </summary>
    public class FormInputOperation : FormOperation
    {
        private FormDelimiter formDelimiter;

        public FormInputOperation(Task task)
            : base(task)
        {
        }

        [PropertyUsedInHashCode]
        public override FormDelimiter FormDelimiter
        {
            get
            {
                return formDelimiter;
            }
            set
            {
                if (formDelimiter != value)
                {
                    formDelimiter = value;
                    OnPropertyChanged("FormDelimiter");
                }
            }
        }

        public override FormOperationType FormOperationType
        {
            get
            {
                return FormOperationType.InputDynamic;
            }
        }

        protected override void ConvertFromDllElement(StudioDllWrapper.FORM_OPERATION_ITEM dllElement)
        {
            base.ConvertFromDllElement(dllElement);
            // Written to the field, so loading raises no FormDelimiter notification, while
            // DelimiterChar is set through its auto-property.
            formDelimiter = (FormDelimiter) dllElement.mode;
            DelimiterChar = dllElement.delimiter;
        }

        protected override void ConvertToDllElement(StudioDllWrapper.FORM_OPERATION_ITEM dllElement)
        {
            base.ConvertToDllElement(dllElement);
            dllElement.mode = (char) formDelimiter;
            dllElement.delimiter = DelimiterChar;
        }
    }
}
