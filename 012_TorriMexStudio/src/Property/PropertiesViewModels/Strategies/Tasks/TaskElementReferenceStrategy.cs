/*
 * Supplies an editor and display converter for properties that reference elements of a task, such
 * as forms and I/O devices. The converter is given a delegate that picks the right collection from
 * a task, and the editor uses the task captured at construction.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.Utils.Converters;
using System.ComponentModel;
using System.Drawing.Design;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks
{
    public class TaskElementReferenceStrategy : IPropertyUIEditor, IPropertyDisplay
    {
        #region Protected Fields
        protected readonly IPropertyListContainer container;
        protected readonly PropType propType;
        protected Program.Task task;
        #endregion

        #region Initialization
        public TaskElementReferenceStrategy(IPropertyListContainer container, PropType propType, Program.Task task)
        {
            this.container = container;
            this.propType = propType;
            this.task = task;
        }
        #endregion

        #region IPropertyEditor
        public UITypeEditor GetEditor()
        {
            return new TaskElementReferenceUIEditor(container, propType, task);
        }
        #endregion

        #region IPropertyDisplay Members
        public virtual TypeConverter GetConverter()
        {
            // Form, HeaderForm and FooterForm share the form collection, and Io uses the device
            // collection.
            switch (propType)
            {
                case PropType.Form:
                case PropType.HeaderForm:
                case PropType.FooterForm:
                    // The delegate does not read the collection itself. It chooses the IOForms
                    // collection from whatever task the converter passes it.
                    return new TaskElementReferenceDisplayConverter(
                        delegate(Program.Task x)
                        {
                            return x.IOForms.DataElementCollection;
                        }, task);
                // Same pattern as the form case, but selecting the IODevices collection.
                case PropType.Io:
                    return new TaskElementReferenceDisplayConverter(
                        delegate(Program.Task x)
                        {
                            return x.IODevices.DataElementCollection;
                        }, task);
            }
            // Any other property type gets no converter from this strategy.
            return null;
        }
        #endregion
    }
}
