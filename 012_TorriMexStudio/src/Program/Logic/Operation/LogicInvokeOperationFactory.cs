/*
 * Fills the property description table for an invoke task line. Each PropType is mapped to a
 * binding path on the line, nearly all under CallModeObject. Some entries have a value path, some
 * an expression path, and OsCommand has both. The result binding goes under ReturnValue in
 * OS-command mode and under ComReturnValue otherwise. The Wait entry converts between
 * TrueFalseValues and bool through TrueFalseConverter, which is defined alongside the factory.
 */
using com.torrimex.util;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Property;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic;

namespace TorriMex.Studio.Program.Logic.Operation
{
    /// <summary>
    /// This class is the factory that crated a list of proerties for the task tree
    /// </summary>
    class LogicInvokeOperationFactory : TaskLinePropertyFactory
    {
        /// <summary>
        /// constructor of the factory
        /// </summary>
        public LogicInvokeOperationFactory(TaskLine line)
        :base(line)
            {
                // Entries are added once, during construction. A later change of call mode does
                // not rebuild them.
                InitPropertyDescriptions();
            }

        /// <summary>
        /// Initializing the properties for thr task tree
        /// </summary>
        private void InitPropertyDescriptions() 
        {
            // Used only for the mode check that decides which PropType carries the result.
            var taskLogicInvokeOperation = taskLine as LogicInvokeOperation;

            // Paths ending in ReferencedElementKey bind to the key of the referenced element
            // rather than to the reference object itself.
            this.propertyDescriptions[PropType.Headers] = new PropertyDescription
            {
                ValuePropertyName = "CallModeObject.Headers.ReferencedElementKey"
            };

            this.propertyDescriptions[PropType.Service] = new PropertyDescription
            {
                ValuePropertyName = "CallModeObject.ServiceName"
            };

            this.propertyDescriptions[PropType.WebServiceOperation] = new PropertyDescription
            {
                ValuePropertyName = "CallModeObject.ServiceOperation"
            };

            this.propertyDescriptions[PropType.Parameters] = new PropertyDescription
            {
                ValuePropertyName = "CallModeObject.ArgumentList"
            };

            // Both branches bind the same Result path, and only the PropType it is filed under
            // differs. For example, OSCOMMAND mode gives ReturnValue, while any other mode gives
            // ComReturnValue.
            if (taskLogicInvokeOperation.CallOperationMode == CallOperationMode.OSCOMMAND)
            {
                this.propertyDescriptions[PropType.ReturnValue] = new PropertyDescription
                {
                    ValuePropertyName = "CallModeObject.Result.ReferencedElementKey"
                };
            }
            else
            {
                this.propertyDescriptions[PropType.ComReturnValue] = new PropertyDescription
                {
                    ValuePropertyName = "CallModeObject.Result.ReferencedElementKey"
                };
            }

            this.propertyDescriptions[PropType.ErrorDesc] = new PropertyDescription
            {
                ValuePropertyName = "CallModeObject.Fault.ReferencedElementKey"
            };

            this.propertyDescriptions[PropType.DotnetSnippet] = new PropertyDescription
            {
                ValuePropertyName = "CallModeObject.Description"
            };
            
            this.propertyDescriptions[PropType.Inputxsd] = new PropertyDescription
            {
                ValuePropertyName = "CallModeObject.InputXSD"
            };

            this.propertyDescriptions[PropType.Outputxsd] = new PropertyDescription
            {
                ValuePropertyName = "CallModeObject.OutputXSD"
            };
            // OsCommand has a value path and an expression path, while Udp below has only an
            // expression path.
            this.propertyDescriptions[PropType.OsCommand] = new PropertyDescription
            {
                ValuePropertyName = "CallModeObject.OsCommand",
                ExpressionPropertyName = "CallModeObject.OSCmdExpression.ReferencedElementKey"
            };
            // WaitYN holds a TrueFalseValues, so the converter turns it into a bool for the editor
            // and back again.
            this.propertyDescriptions[PropType.Wait] = new PropertyDescription
            {
                ValuePropertyName = "CallModeObject.WaitYN",
                ValueConverter = new TrueFalseConverter()
            };
            this.propertyDescriptions[PropType.Show] = new PropertyDescription
            {
                ValuePropertyName = "CallModeObject.Show"
            };
            this.propertyDescriptions[PropType.Udp] = new PropertyDescription
            {
                ExpressionPropertyName = "CallModeObject.UDPExpression.ReferencedElementKey"
            };
            this.propertyDescriptions[PropType.Convention] = new PropertyDescription
            {
                ValuePropertyName = "CallModeObject.Convention"
            };
            this.propertyDescriptions[PropType.UdpType] = new PropertyDescription
            {
                ValuePropertyName = "CallModeObject.UDPType"
            };
            
            this.propertyDescriptions[PropType.ComOption] = new PropertyDescription
            {
                ValuePropertyName = "CallModeObject.ComOption.CallComOption"
            };
            this.propertyDescriptions[PropType.ComElement] = new PropertyDescription
            {
                ValuePropertyName = "CallModeObject.ComElement"
            };
            
            this.propertyDescriptions[PropType.ComValue] = new PropertyDescription
            {
                ValuePropertyName = "CallModeObject.ComValue"
            };

            this.propertyDescriptions[PropType.ReturnCode] = new PropertyDescription
            {
                ValuePropertyName = "CallModeObject.ReturnCode"
            };
        }


    }

    #region Converter

    /// <summary>
    /// This class is the converter between TrueFalseValues and the ComboBox
    /// </summary>
    public class TrueFalseConverter : System.Windows.Data.IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // TRUE maps to true, and any other TrueFalseValues maps to false. The unboxing cast
            // requires the value to be a boxed TrueFalseValues.
            return ((TrueFalseValues) value == TrueFalseValues.TRUE) ? true : false;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // true maps to TRUE and false maps to FALSE. The incoming value must be a boxed bool.
            return (((bool)value) == true) ? TrueFalseValues.TRUE : TrueFalseValues.FALSE;
        }

        #endregion
    }
    #endregion Converter
}
