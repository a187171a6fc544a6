/*
 * Supplies the property descriptions for a task line, mapping flow mode, flow direction, condition
 * and text to binding paths on the line. Every property it creates is wired to mark the line's
 * task dirty.
 */
using TorriMex.Studio.Property;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Program.TaskItem
{
    /// <remarks>
    /// Dynamic property descriptions factory for the task line
    /// </remarks>
    public class TaskLinePropertyFactory : PropertyWithBindingFactory
    {
        protected TaskLine taskLine;

        public TaskLinePropertyFactory(TaskLine line)
            : base(line)
        {
            taskLine = line;
            // This runs after the base constructor, so for these four keys the entries set here
            // take effect over any set earlier.
            InitPropertyDescriptions(); //For FlowModeProperty override.
        }

        /// <summary>
        /// Initialise all properties to thieir descriptions
        /// </summary>
        private void InitPropertyDescriptions()
        {
            propertyDescriptions[PropType.FlowMode] = new PropertyDescription { ValuePropertyName = "Flw.Mode" };
            propertyDescriptions[PropType.FlowDirection] = new PropertyDescription { ValuePropertyName = "Flw.Dir" };
            // The condition has two paths: the true/false value, and the key of the expression it
            // references.
            propertyDescriptions[PropType.Condition] = new PropertyDescription { ValuePropertyName = "ConditionExpression.TrueFalse",ExpressionPropertyName="ConditionExpression.Expression.ReferencedElementKey" };
            propertyDescriptions[PropType.Text] = new PropertyDescription { ValuePropertyName = "DataObject.Text" };
        }

        #region IPropertyFactory Members

        /// <remarks>
        /// Create dynamic properties
        /// </remarks>
        public override PropertyBase CreateProperty(object type, PropListBase owner)
        {
            PropertyWithBinding property = (PropertyWithBinding)base.CreateProperty(type, owner);

            // Each created property gets the owning task's SetDirty as its callback, so edits made
            // through it flag the whole task as changed.
            property.SetDirtyDelegate = new SetDirtyDelegate(taskLine.Task.SetDirty);

            return property;
        }

        #endregion

    }
}
