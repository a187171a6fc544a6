/*
 * Supplies a font picker and a numeric display for a help window's Font property. Each call builds
 * a fresh object.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using System.Drawing.Design;
using System.ComponentModel;
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Help
{
    public class HelpFontStrategy : IPropertyUIEditor, IPropertyDisplay
    {
        #region Private Fields

        private MagicPropListBase list;
        private IPropertyListContainer container;

        #endregion

        #region Initialization

        public HelpFontStrategy(IPropertyListContainer container, MagicPropListBase list)
        {
            this.list = list;
            this.container = container;

        }
        #endregion

        #region IPropertyUIEditor Members

        public UITypeEditor GetEditor()
        {
            // The picker is bound to PropType.Font through the container. The list field is not
            // passed to it.
            return new FontSelectionUIEditor(this.container, PropType.Font);
        }

        #endregion

        #region IPropertyDisplay Members

        public TypeConverter GetConverter()
        {
            // The display converter is named through the DisplayConverters namespace, so the font
            // value is shown by that namespace's Int64Converter.
            return new DisplayConverters.Int64Converter();
        }

        #endregion
    }
}
