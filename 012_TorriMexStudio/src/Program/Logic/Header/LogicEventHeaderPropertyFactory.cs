/*
 * Fills the property-description table for event logic headers, mapping each property type to the
 * binding path its value is read from. Most paths start with DataObject, but ControlName names the
 * header-level ControlName property. Condition, ErrorMessage and Propagate also carry an
 * expression path next to their true/false value. The table is filled once, from the constructor,
 * so the base factory has it from construction onward.
 */
using com.torrimex.util;
using TorriMex.Studio.Program.Logic;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils.Converters;
using TorriMex.Studio.Program.Logic.Header;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic;
using System.ComponentModel;

namespace TorriMex.Studio.Program.Logic.Header
{
    class LogicEventHeaderPropertyFactory : TaskLinePropertyFactory
    {
        public LogicEventHeaderPropertyFactory(TaskLine line)
            : base(line)
        {
            // Runs from the constructor, so the table is filled before any caller can use the
            // factory.
            InitPropertyDescriptions();
        }

        void InitPropertyDescriptions()
        {
            // general tab
            
            propertyDescriptions[PropType.ExecuteOn] = new PropertyDescription
            {
                ValuePropertyName = "DataObject.ExecOn",
            };

			propertyDescriptions[PropType.Condition] = new PropertyDescription
			{
				ValuePropertyName = "ConditionExpression.TrueFalse",
				ExpressionPropertyName = "ConditionExpression.Expression.ReferencedElementKey"
			};

			propertyDescriptions[PropType.LogicUnit] = new PropertyDescription
            {
                ValuePropertyName = "DataObject.Level",
                ValueConverter = new EnumToStringConverter(typeof(BrkLevel))
            };

            // Binds the whole Trigger object. Description reads that trigger's DotNetEventDesc.
            propertyDescriptions[PropType.Trigger] = new PropertyDescription
            {
                ValuePropertyName = "DataObject.Trigger",
            };
            propertyDescriptions[PropType.Description] = new PropertyDescription
            {
                ValuePropertyName = "DataObject.Trigger.DotNetEventDesc",
            };

            // Bound without the DataObject prefix, so writes go through the header-level
            // ControlName, whose setter converts blanks to null and narrows the scope.
            propertyDescriptions[PropType.ControlName] = new PropertyDescription
            {
                ValuePropertyName = "ControlName"
            };

            // The choices for this value come from LogicEventHeader.EngineDirItems, which
            // restricts them when the trigger is ERROR.
            propertyDescriptions[PropType.ErrorDirective] = new PropertyDescription
            {
                ValuePropertyName = "DataObject.EngineDirect"
            };

            // The true/false value decides whether a message is shown. The expression path holds
            // the key of the expression used with it.
            propertyDescriptions[PropType.ErrorMessage] = new PropertyDescription
            {
                ValuePropertyName = "DataObject.ShowMsg.TrueFalse",
                ExpressionPropertyName = "DataObject.ShowMsg.Expression.ReferencedElementKey"
            };

            propertyDescriptions[PropType.Scope] = new PropertyDescription
            {
                ValuePropertyName = "DataObject.Scope",
            };

            // Same dual shape as ErrorMessage: a true/false flag plus a referenced expression key.
            propertyDescriptions[PropType.Propagate] = new PropertyDescription
            {
                ValuePropertyName = "DataObject.Propagate.TrueFalse",
                ExpressionPropertyName = "DataObject.Propagate.Expression.ReferencedElementKey"
            };

        }

    }
}
