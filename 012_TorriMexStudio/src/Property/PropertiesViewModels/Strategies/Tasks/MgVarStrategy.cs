/*
 * Supplies a variable picker and a variable display converter for task properties. Both use the
 * container view model's current task.
 */
using System.ComponentModel;
using System.Drawing.Design;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks
{
    public class MgVarStrategy : IPropertyDisplay, IPropertyUIEditor
    {
        #region Protected Fields
        protected readonly IPropertyListContainer container;
        protected readonly PropType propType;
        #endregion
        #region

        /// <summary>
        /// Read on every access, so the editor and converter use whichever task the view model
        /// holds when they are requested.
        /// </summary>
        protected Program.Task Task
        {
            get
            {
                return container.PropertiesViewModel.Task;
            }
        }

        #endregion

        #region Initialization
        public MgVarStrategy(IPropertyListContainer container, PropType propType)
        {
            this.container = container;
            this.propType = propType;
        }
        #endregion

        #region IPropertyDisplay
        /// <summary>
        /// Builds a new converter bound to the current task on each call.
        /// </summary>
        public virtual TypeConverter GetConverter()
        {
            return new MgVarDisplayConverter(Task);
        }
        #endregion

        #region IPropertyUIEditor
        /// <summary>
        /// Builds a new picker for the current task on each call.
        /// </summary>
        public virtual UITypeEditor GetEditor()
        {
            return new VariableSelectionUIEditor(container, propType, Task);
        }
        #endregion
    }
}
