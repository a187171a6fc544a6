/*
 * Holds the PDF security settings of an IO device, two password expression references and four
 * yes/no permissions, and copies them to and from the bridge's PDF_SECURITY_PROPERTIES value. The
 * password references exist from construction, while the four yes/no expressions are set only by
 * ConvertFromDllElement or their setters. One of these must therefore run before Reset or
 * SetDefaultValuesForGraphicalPrinter use them.
 */
namespace TorriMex.Studio.Program.IODevices
{
    using DataElement;
    using Bridge;
    using Utils;

    public class PdfSecurity : IConvertible<StudioDllWrapper.PDF_SECURITY_PROPERTIES>
    {
        /// <summary>
        /// Kept so that the yes/no expressions built in ConvertFromDllElement belong to the same
        /// task as the password references.
        /// </summary>
        Task task;

        DataElementReference documentOpenPasswordExpression;
        public DataElementReference DocumentOpenPasswordExpression
        {
            get { return documentOpenPasswordExpression; }
            set { documentOpenPasswordExpression = value; }
        }

        DataElementReference changePermissionPasswordExpression;
        public DataElementReference ChangePermissionPasswordExpression
        {
            get { return changePermissionPasswordExpression; }
            set { changePermissionPasswordExpression = value; }
        }

        public TrueFalseExpression PrintingYNExp { get; set; }

        public TrueFalseExpression ContentCopyYNExp { get; set; }

        public TrueFalseExpression ChangesYNExp { get; set; }

        public TrueFalseExpression PageLayoutYNExp { get; set; }

        public PdfSecurity(Task task)
        {
            this.task = task;
            // Each password gets its own reference object from the task; later conversions change
            // only the keys, never the objects.
            documentOpenPasswordExpression = task.CreateExpressionReference();
            changePermissionPasswordExpression = task.CreateExpressionReference(); 
        }

        public void ConvertFromDllElement(StudioDllWrapper.PDF_SECURITY_PROPERTIES dllElement)
        {
            // The password references are updated in place, while the four yes/no objects are
            // replaced by new ones built from the bridge values.
            DocumentOpenPasswordExpression.ReferencedElementKey
                = dllElement.DocumentOpenPasswordExpression;
            ChangePermissionPasswordExpression.ReferencedElementKey
                = dllElement.ChangePermissionPasswordExpression;
            PrintingYNExp = TrueFalseExpression.ConvertFromDllElement(dllElement.PrintingYNExp, task);
            ContentCopyYNExp = TrueFalseExpression.ConvertFromDllElement(dllElement.ContentCopyYNExp, task);
            ChangesYNExp = TrueFalseExpression.ConvertFromDllElement(dllElement.ChangesYNExp, task);
            PageLayoutYNExp = TrueFalseExpression.ConvertFromDllElement(dllElement.PageLayoutYNExp, task);
        }

        /// <summary>
        /// Passed by ref so the caller's value receives these six fields; its other fields are left
        /// as they were.
        /// </summary>
        public void ConvertToDllElement(ref StudioDllWrapper.PDF_SECURITY_PROPERTIES dllElement)
        {
            dllElement.DocumentOpenPasswordExpression
                = DocumentOpenPasswordExpression.ReferencedElementKey;
            dllElement.ChangePermissionPasswordExpression
                = ChangePermissionPasswordExpression.ReferencedElementKey;
            dllElement.PrintingYNExp = TrueFalseExpression.ConvertToDllElement(PrintingYNExp);
            dllElement.ContentCopyYNExp = TrueFalseExpression.ConvertToDllElement(ContentCopyYNExp);
            dllElement.ChangesYNExp = TrueFalseExpression.ConvertToDllElement(ChangesYNExp);
            dllElement.PageLayoutYNExp = TrueFalseExpression.ConvertToDllElement(PageLayoutYNExp);
        }

        public void Reset()
        {
            // Reset clears the password keys and leaves each yes/no expression to reset itself.
            DocumentOpenPasswordExpression.ReferencedElementKey = 0;
            ChangePermissionPasswordExpression.ReferencedElementKey = 0;
            PrintingYNExp.Reset();
            ContentCopyYNExp.Reset();
            ChangesYNExp.Reset();
            PageLayoutYNExp.Reset();
        }

        public void SetDefaultValuesForGraphicalPrinter()
        {
            // For a graphical printer, both password keys are cleared and all four permissions are
            // set to true.
            DocumentOpenPasswordExpression.ReferencedElementKey = 0;
            ChangePermissionPasswordExpression.ReferencedElementKey = 0;
            PrintingYNExp.TrueFalse = true;
            ContentCopyYNExp.TrueFalse = true;
            ChangesYNExp.TrueFalse = true;
            PageLayoutYNExp.TrueFalse = true;
        }
    }
}
