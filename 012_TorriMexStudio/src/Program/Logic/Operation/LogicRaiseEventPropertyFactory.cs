using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Program.Logic.Operation
{
    /// <summary>
    /// This class is the factory that crated a list of proerties
    /// </summary>
    class LogicRaiseEventPropertyFactory : TaskLinePropertyFactory
    {
        /// <summary>
        /// constructor of the factory
        /// </summary>
        public LogicRaiseEventPropertyFactory(TaskLine taskline)
        :base(taskline)
            {
                // Descriptions are built in the constructor, so the map is complete on return.
                InitPropertyDescriptions();

            }

        /// <summary>
        /// Initializing the properties for thr task tree
        /// </summary>
        private void InitPropertyDescriptions() 
        {
            //TaskLine_Parameters
            this.propertyDescriptions[PropType.Parameters] = new PropertyDescription
            {
                ValuePropertyName = "RaiseEvent.ArgumentList"
            };

            //TaskLine_Trigger
            this.propertyDescriptions[PropType.Trigger] = new PropertyDescription
            {
                ValuePropertyName = "RaiseEvent.Trigger"
            };

            //TaskLine_Wait
            this.propertyDescriptions[PropType.Wait] = new PropertyDescription
            {
                ValuePropertyName = "RaiseEvent.ImmediateYNExpression.TrueFalse",
                ExpressionPropertyName = "RaiseEvent.ImmediateYNExpression.Expression.ReferencedElementKey"
            };

            // The destination context has only an expression binding.
            this.propertyDescriptions[PropType.DestContextName] = new PropertyDescription
            {
                ExpressionPropertyName = "RaiseEvent.DestinationCTXExpression.ReferencedElementKey"
            };
                           
        }
    }
}
