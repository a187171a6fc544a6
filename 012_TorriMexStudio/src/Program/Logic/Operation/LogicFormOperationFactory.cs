using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Program.Logic.Operation
{
    /// <summary>
    /// This class is the factory that creates a list of properties for the task tree
    /// </summary>
    class LogicFormOperationFactory : TaskLinePropertyFactory
    {
        /// <summary>
        /// Constructor of the factory
        /// </summary>
        public LogicFormOperationFactory(LogicFormOperation line)
            : base(line)
        {
            // Descriptions are built once, in the constructor.
            InitPropertyDescriptions();
        }

        /// <summary>
        /// Initializing the properties for thr task tree
        /// </summary>
        private void InitPropertyDescriptions()
        {
            // Page, delimiter and delimiter character bind through FormOperation, while form and
            // device bind through the generic DataObject; both paths reach the same object.
            this.propertyDescriptions[PropType.Page] = new PropertyDescription
            {
                ValuePropertyName = "FormOperation.FormPage"
            };

            // Form and device are references, so the binding points at the referenced element key
            // rather than the reference itself.
            this.propertyDescriptions[PropType.Form] = new PropertyDescription
            {
                ValuePropertyName = "DataObject.IOForm.ReferencedElementKey"
            };
            this.propertyDescriptions[PropType.Io] = new PropertyDescription
            {
                ValuePropertyName = "DataObject.IODevice.ReferencedElementKey"
            };
            this.propertyDescriptions[PropType.Delimiter] = new PropertyDescription
            {
                ValuePropertyName = "FormOperation.FormDelimiter"
            };
            this.propertyDescriptions[PropType.DelimitChar] = new PropertyDescription
            {
                ValuePropertyName = "FormOperation.DelimiterChar"
            };
        }


    }
}
