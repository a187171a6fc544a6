/*
 * Supplies the display converter for one coordinate of a help window. The axis chosen at
 * construction tells the converter which coordinate it formats.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Help;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using System.ComponentModel;
using System.Drawing.Design;
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Help
{
    class HelpCoordinateStrategy : IPropertyDisplay
    {
        #region Private Fields

        /// <summary>
        /// Fixed per instance, so one strategy object is needed for each axis.
        /// </summary>
        private com.torrimex.util.Axis axis;
        private MagicPropListBase list;
        #endregion

        #region Initialization

        public HelpCoordinateStrategy(MagicPropListBase list, com.torrimex.util.Axis axis)
        {
            this.list = list;
            this.axis = axis;
        }
        #endregion

        #region IPropertyDisplay Members

        #region Properties
        #endregion

        #region IPropertyGridCommands Members

        /// <summary>
        /// A new converter is built on each call, bound to the same list and axis.
        /// </summary>
        public TypeConverter GetConverter()
        {
            return new HelpCoordinateDisplayConverter(list, axis);
        }

        #endregion

        #endregion
    }
}
