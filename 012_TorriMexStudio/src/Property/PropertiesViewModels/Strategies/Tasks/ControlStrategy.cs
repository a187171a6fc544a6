/*
 * Supplies a control-picking editor for task properties. The editor works on the container's
 * current task and uses a filter that delegates to the task line.
 */
using System.Drawing.Design;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.Repositories.Models;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks
{
    public class ControlStrategy : IPropertyUIEditor
    {
        #region Protected Fields
        protected readonly IPropertyListContainer container;
        protected readonly PropType propType;
        #endregion
        
        #region

        /// <summary>
        /// Read live from the view model on every access, not stored.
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
        public ControlStrategy(IPropertyListContainer container, PropType propType)
        {
            this.container = container;
            this.propType = propType;
        }
        #endregion

        #region IPropertyEditor
        /// <summary>
        /// The container must be a TaskLine, since it is cast directly. The property type's name is
        /// passed so the task line can filter per property.
        /// </summary>
        public virtual bool Filter(object item)
        {
            return ((TaskLine)container).Filter(item, propType.ToString());
        }

        #region IPropertyEditor
        /// <summary>
        /// No editor is offered in model view. Filter is passed as a delegate, so a subclass
        /// override of Filter changes what the editor lists.
        /// </summary>
        public UITypeEditor GetEditor()
        {
            if (container.PropertiesViewModel.IsModel)
                return null;
            return new ControlUIEditor(container, propType, Task, Filter); 
        }
        #endregion
        #endregion
    }
}
