/*
 * Provides the shared file/URL picking strategy. Subclasses fill extraData in their constructors
 * with their dialog settings, and GetEditor passes those settings to every FileUIEditor it
 * creates.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using System.Drawing.Design;
using System.ComponentModel;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Repositories.Models;
using TorriMex.Studio.Program.Forms;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies
{
    /// <summary>
    /// This strategy is responsible for providing an EditorValue, DisplayValue and TypeConverter for File/URL setter.
    /// </summary>
    public class FileStrategy : IPropertyUIEditor
    {
        protected readonly IPropertyListContainer container;
        protected readonly PropType propType;
        /// <summary>
        /// This class leaves extraData null, and subclasses set it. Each editor receives this same
        /// object, not a copy made here.
        /// </summary>
        internal FileDialogData extraData;

        #region constructors
        public FileStrategy(IPropertyListContainer container, PropType propType)
        {
            this.container = container;
            this.propType = propType;
        }
        #endregion

        #region IPropertyEditor
        public UITypeEditor GetEditor()
        {
			// A new editor is created on every call, each carrying the current extraData
			// reference.
			return new FileUIEditor(container, propType) {extraData = this.extraData };
        }
        #endregion
    }
}
