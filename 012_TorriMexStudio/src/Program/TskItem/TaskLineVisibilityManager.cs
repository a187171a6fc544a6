/*
 * Declares two types for a variable task line. The first is a property factory that maps property
 * kinds to binding paths on the line's variable. The second is a visibility manager that keeps the
 * operation and edit state it was built with. The factory fills its descriptions in its own
 * constructor, after the base constructor has run with the line. Value paths name a property to
 * read directly, while expression paths end at a ReferencedElementKey.
 */
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Common.Controls;

namespace TorriMex.Studio.Program.TskItem
{
    public class VariablePropertyFactory : TaskLinePropertyFactory
    {
        public VariablePropertyFactory(TaskLineOperation line)
            : base(line)
        {
            InitPropertyDescriptions();
        }

        private void InitPropertyDescriptions()
        {
            // Six entries set only a value path; RangeFrom, RangeTo and Init set only an
            // expression path. Assigning by key replaces any description already stored for that
            // kind.
            propertyDescriptions[PropType.FldDesc] = new PropertyDescription() { ValuePropertyName = "Variable.VariableName" };
            propertyDescriptions[PropType.FldNum] = new PropertyDescription() { ValuePropertyName = "Variable.VariableIndex" };
            propertyDescriptions[PropType.RangeFrom] = new PropertyDescription() { ExpressionPropertyName = "Variable.Vee.RangeMin.ReferencedElementKey" };
            propertyDescriptions[PropType.RangeTo] = new PropertyDescription() { ExpressionPropertyName = "Variable.Vee.RangeMax.ReferencedElementKey" };
            propertyDescriptions[PropType.Init] = new PropertyDescription() { ExpressionPropertyName = "Variable.Vee.Assg.ReferencedElementKey" };
            propertyDescriptions[PropType.UpdateStyle] = new PropertyDescription() { ValuePropertyName = "Variable.UpdateStyle" };
            propertyDescriptions[PropType.Model] = new PropertyDescription() { ValuePropertyName = "Variable.ModelIndex" };
            propertyDescriptions[PropType.Picture] = new PropertyDescription() { ValuePropertyName = "Variable.Picture" };
            propertyDescriptions[PropType.TaskVarDisplayName] = new PropertyDescription() { ValuePropertyName = "Variable.VariableDisplayName"};

        }
    }

    public class VariableVisibilityManager : TaskLineVisibilityManager
    {
        VariableOperationCommon operation;
        IEditState editable;
        /// <summary>
        /// The base receives operation.taskLine, so the operation must not be null when this
        /// manager is constructed.
        /// </summary>
        public VariableVisibilityManager(VariableOperationCommon operation, IEditState editable)
            : base(operation.taskLine, editable)
        {
            this.operation = operation;
            this.editable = editable;
        }


    }
}
