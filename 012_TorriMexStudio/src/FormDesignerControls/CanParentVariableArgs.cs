using System;
using System.Windows.Forms;
using com.torrimex.controls.designers;

namespace TorriMex.Studio.FormDesignerControls
{
    /// <summary>
    /// Drag-and-drop parenting arguments that also carry a variable's task depth and client access
    /// flag. A container's CanParent check can use them to accept or refuse the drop. Both values
    /// are set once here.
    /// </summary>
    public class CanParentVariableArgs : CanParentArgs
    {
        /// <summary>
        /// Gets or sets the task depth index
        /// </summary>
        /// <value> The task depth index </value>
        public int VariableTaskDepth { get; private set; }

        /// <summary>
        /// Gets or sets flag which indicate that variable is local or not
        /// </summary>
        /// <value> true, if variable is local i.e. Access Allowed to Client is true </value>
        public bool IsAccessibleToCL { get; private set; }

        /// <summary>
        /// CanParentVariableArgs constructor
        /// </summary>
        /// <param name="draggedControlType"> The type of the dragged control type </param>
        /// <param name="childControl"> The child control </param>
        /// <param name="dragOperationType"> The type of the drag operation: ADD_NEW_CHILD_OPERATION = 0, REPOSITION = 1 </param>
        /// <param name="variableTaskDepth"> The task depth index </param>
        /// <param name="allowedToClient"> flag which indicate that variable is local or not </param>
        public CanParentVariableArgs(Type draggedControlType, Control childControl, DragOperationType dragOperationType, int variableTaskDepth, bool allowedToClient) : base(draggedControlType, childControl , dragOperationType)
        {
            // The client access flag and the depth have private setters, so they cannot change
            // after construction.
            IsAccessibleToCL = allowedToClient;
            VariableTaskDepth = variableTaskDepth;
        }
    }

}
