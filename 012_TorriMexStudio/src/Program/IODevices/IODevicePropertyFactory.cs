
/*
 * Property factory for IO devices that maps each property type to dotted paths on the device
 * object; the inherited binding factory uses these paths to read and write values. Entries with
 * ValuePropertyName bind a literal value, and entries with ExpressionPropertyName bind the key of
 * a referenced expression. The yes/no entries carry both paths, pointing at the TrueFalse flag and
 * at the expression key of the same YNExp object. Every property it creates is wired to mark the
 * device's task dirty.
 */
namespace TorriMex.Studio.Program.IODevices
{
    using DataElement;
    using Property;
    using Expressions;

    public class IODevicePropertyFactory : PropertyWithBindingFactory
    {
        /// <summary>
        /// Kept so CreateProperty can reach the device's task; it is set after the base constructor
        /// has run and before the descriptions are filled.
        /// </summary>
        protected IODevice ioDevice;

        public IODevicePropertyFactory(IODevice device) : base(device)
        {
            ioDevice = device;
            InitPropertyDescriptions();
        }

        /// <summary>
        /// Each path starts at the IO device. A dotted path such as
        /// PdfSecurity.PrintingYNExp.TrueFalse walks to PdfSecurity, then to PrintingYNExp, and
        /// then reads or writes its TrueFalse member.
        /// </summary>
        private void InitPropertyDescriptions()
        {
            propertyDescriptions[PropType.Printer]
                = new PropertyDescription { ValuePropertyName = "Printer" };

            // The media file has no literal value here; only the key of its file expression is
            // bound.
            propertyDescriptions[PropType.MediaFile]
                = new PropertyDescription { ExpressionPropertyName = "FileExpression.ReferencedElementKey" };

            // Print dialog and preview are yes/no settings, either a true/false value or a
            // referenced expression, and both are held on one YNExp object.
            propertyDescriptions[PropType.PrintDialog]
                = new PropertyDescription
                    {
                        ValuePropertyName = "PrintDialogYNExp.TrueFalse",
                        ExpressionPropertyName = "PrintDialogYNExp.Expression.ReferencedElementKey"
                    };

            propertyDescriptions[PropType.Preview]
                = new PropertyDescription
                    {
                        ValuePropertyName = "PreviewYNExp.TrueFalse",
                        ExpressionPropertyName = "PreviewYNExp.Expression.ReferencedElementKey"
                    };

            propertyDescriptions[PropType.PaperSize]
                = new PropertyDescription { ValuePropertyName = "PaperSize" };

            // Header and footer forms bind the reference key itself as the value, with no
            // expression path.
            propertyDescriptions[PropType.HeaderForm]
                = new PropertyDescription { ValuePropertyName = "PageHeaderForm.ReferencedElementKey" };

            propertyDescriptions[PropType.FooterForm]
                = new PropertyDescription { ValuePropertyName = "PageFooterForm.ReferencedElementKey" };

            propertyDescriptions[PropType.Copies]
                = new PropertyDescription
                    {
                        ValuePropertyName = "Copies",
                        ExpressionPropertyName = "CopiesExpression.ReferencedElementKey"
                    };

            propertyDescriptions[PropType.MediaOrientation]
                = new PropertyDescription { ValuePropertyName = "Orientation" };

            propertyDescriptions[PropType.MediaFormat]
                = new PropertyDescription { ValuePropertyName = "Format" };

            propertyDescriptions[PropType.IoNameToUse]
                = new PropertyDescription { ExpressionPropertyName = "IONameToUseExpression.ReferencedElementKey" };

            propertyDescriptions[PropType.Pdf]
                = new PropertyDescription 
                    { 
                        ValuePropertyName = "PdfYNExp.TrueFalse", 
                        ExpressionPropertyName = "PdfYNExp.Expression.ReferencedElementKey" 
                    };

            // Both passwords are bound only as expression keys, reached through the device's
            // PdfSecurity object; the four permission flags below are yes/no pairs on that same
            // object.
            propertyDescriptions[PropType.DocumentOpenPassword] 
                = new PropertyDescription { ExpressionPropertyName = "PdfSecurity.DocumentOpenPasswordExpression.ReferencedElementKey" };
            propertyDescriptions[PropType.ChangePermissionPassword] 
                = new PropertyDescription { ExpressionPropertyName = "PdfSecurity.ChangePermissionPasswordExpression.ReferencedElementKey" };
            propertyDescriptions[PropType.AllowPrinting] 
                = new PropertyDescription
                    {
                        ValuePropertyName = "PdfSecurity.PrintingYNExp.TrueFalse",
                        ExpressionPropertyName = "PdfSecurity.PrintingYNExp.Expression.ReferencedElementKey"
                    };
            propertyDescriptions[PropType.AllowContentCopying] 
                = new PropertyDescription
                    {
                        ValuePropertyName = "PdfSecurity.ContentCopyYNExp.TrueFalse",
                        ExpressionPropertyName = "PdfSecurity.ContentCopyYNExp.Expression.ReferencedElementKey"
                    };
            propertyDescriptions[PropType.AllowChanges] 
                = new PropertyDescription
                    {
                        ValuePropertyName = "PdfSecurity.ChangesYNExp.TrueFalse",
                        ExpressionPropertyName = "PdfSecurity.ChangesYNExp.Expression.ReferencedElementKey"
                    };
            propertyDescriptions[PropType.AllowPageLayout] 
                = new PropertyDescription
                    {
                        ValuePropertyName = "PdfSecurity.PageLayoutYNExp.TrueFalse",
                        ExpressionPropertyName = "PdfSecurity.PageLayoutYNExp.Expression.ReferencedElementKey"
                    };

            propertyDescriptions[PropType.Rows]
                = new PropertyDescription { ValuePropertyName = "Rows" };

            propertyDescriptions[PropType.VisualToLogicalTranslation]
                = new PropertyDescription
                    {
                        ValuePropertyName = "VisualToLogicalTranslationYNExp.TrueFalse",
                        ExpressionPropertyName = "VisualToLogicalTranslationYNExp.Expression.ReferencedElementKey"
                    };

            propertyDescriptions[PropType.FlipLines]
                = new PropertyDescription
                    {
                        ValuePropertyName = "FlipLinesYNExp.TrueFalse",
                        ExpressionPropertyName = "FlipLinesYNExp.Expression.ReferencedElementKey"
                    };

            propertyDescriptions[PropType.MediaAccess]
                = new PropertyDescription
                    {
                        ValuePropertyName = "Access"
                    };

            propertyDescriptions[PropType.CharacterSet]
                = new PropertyDescription { ValuePropertyName = "CharacterSet" };

            // The variable is bound by the key of its referenced element, like the header and
            // footer forms.
            propertyDescriptions[PropType.Var]
                = new PropertyDescription { ValuePropertyName = @"Variable.ReferencedElementKey" };
        }

        public override PropertyBase CreateProperty(object type, PropListBase owner)
        {
            // The cast assumes the base factory returns a PropertyWithBinding for every type; any
            // other result throws InvalidCastException here.
            PropertyWithBinding property = (PropertyWithBinding)base.CreateProperty(type, owner);

            // Hands the task's SetDirty method to the property, so a change made through the
            // property marks the owning task as dirty.
            property.SetDirtyDelegate = ioDevice.Task.SetDirty;

            return property;
        }
    }
}
