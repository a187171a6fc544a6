/*
 * Supplies visibility, a color picker and a numeric display for a help window's Color property.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using System.Drawing.Design;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Help
{
	public class HelpColorStrategy : IPropertyVisible, IPropertyUIEditor, IPropertyDisplay
    {
        #region Private Fields

        private MagicPropListBase list;
        private IPropertyListContainer container;

        #endregion

        #region Initialization

        public HelpColorStrategy(IPropertyListContainer container, MagicPropListBase list)
        {
          this.list = list;
          this.container = container;

		}
        #endregion

        #region IPropertyVisible Members

        /// <summary>
        /// The default is ignored, and the property is shown only when StudioEnvironment.IsJapanese
        /// is true.
        /// </summary>
        public bool IsVisible(bool defaultVisibility)
        {
            return StudioEnvironment.IsJapanese;   
        }

        #endregion

        #region IPropertyUIEditor Members

		public UITypeEditor GetEditor()
        {
			// The picker is seeded with the list's color as it stands when the editor is
			// requested.
			return new ColorSelectionUIEditor(this.container, PropType.Color, list.Color);
		}

        #endregion

        #region IPropertyDisplay Members

        public System.ComponentModel.TypeConverter GetConverter()
        {
            // The color is displayed through an Int64Converter, so the grid shows it as a number.
            return new Int64Converter();
        }

        #endregion
    }
}
