/*
 * Supplies a display-form editor bound to a task fixed when the strategy is created.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using System.Drawing.Design;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks
{
    public class DisplayFormStrategy : IPropertyUIEditor
    {
        #region Protected Fields
        protected readonly IPropertyListContainer container;
        protected readonly PropType propType;
        /// <summary>
        /// Unlike MgVarStrategy, the task is captured at construction rather than read from the
        /// view model each time.
        /// </summary>
        protected Program.Task task;
        #endregion


        #region Constructors
        public DisplayFormStrategy(IPropertyListContainer container, PropType propType, Program.Task task)
        {
            this.container = container;
            this.propType = propType;
            this.task = task;
        }
        #endregion

        /// <summary>
        /// A new editor is built on each call with the captured task.
        /// </summary>
        public UITypeEditor GetEditor()
        {
            return new DisplayFormUIEditor(container, propType, task);
        }
    }
}
