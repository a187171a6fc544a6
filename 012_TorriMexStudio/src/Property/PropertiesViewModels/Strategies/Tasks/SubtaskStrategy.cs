/*
 * Supplies a subtask editor and display converter. The editor uses a task fixed at construction,
 * and the converter uses only the container.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using System.Drawing.Design;
using System.ComponentModel;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks
{
    public class SubtaskStrategy : IPropertyUIEditor, IPropertyDisplay
    {
        #region Protected Fields
        protected readonly IPropertyListContainer container;
        protected readonly PropType propType;
        protected Program.Task task;
        #endregion

        #region Initialization
        public SubtaskStrategy(IPropertyListContainer container, PropType propType, Program.Task task)
        {
            this.container = container;
            this.propType = propType;
            this.task = task;
        }
        #endregion

        #region IPropertyEditor
        /// <summary>
        /// The editor receives the task captured at construction.
        /// </summary>
        public UITypeEditor GetEditor()
        {
            return new SubtaskUIEditor(container, propType, task);
        }

        #region IPropertyDisplay Members

        /// <summary>
        /// The converter is built from the container alone and is not given the task.
        /// </summary>
        public virtual TypeConverter GetConverter()
        {
            return new SubtaskDisplayConverter(container);
        }

        #endregion
        #endregion
    }
}
