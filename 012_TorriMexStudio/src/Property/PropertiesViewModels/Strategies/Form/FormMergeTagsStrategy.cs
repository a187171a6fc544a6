/*
 * Supplies the editor and display converter for a form's MergeTags property. The editor works on
 * the form supplied at construction, and the converter reads the container's property list.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.IOForms;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using System.ComponentModel;
using System.Drawing.Design;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Form
{
    public class FormMergeTagsStrategy : IPropertyUIEditor, IPropertyDisplay
    {
        #region Private Fields

        private FormData parentForm;
        private IPropertyListContainer container;

        #endregion

        #region Properties

        #endregion

        #region Methods

        #endregion

        #region Initialization

        /// <summary>
        /// The form is stored as FormData and cast to IOForm in GetEditor, so it must be an IOForm
        /// by then or the cast throws.
        /// </summary>
        public FormMergeTagsStrategy(IPropertyListContainer container, FormData form)
        {
            this.container = container;
            parentForm = form;
        }
        
        #endregion

        #region IPropertyUIEditor Members

        /// <summary>
        /// Both members are explicit interface implementations, so they can be reached only through
        /// the IPropertyUIEditor and IPropertyDisplay interfaces.
        /// </summary>
        UITypeEditor IPropertyUIEditor.GetEditor()
        {
            return new TagsTableUIEditor(this.container, PropType.MergeTags, (IOForm)this.parentForm);
        }

        #endregion

        /// <summary>
        /// A new converter is built on each call over the container's current property list.
        /// </summary>
        TypeConverter IPropertyDisplay.GetConverter()
        {
            return new MergeDataDisplayConverter(container.PropList);
        }
    }
}
