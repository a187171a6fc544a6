/*
 * Makes a help window's TitleBar property read-only while its border style is Popup.
 */
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Help
{
    public class HelpTitleBarStrategy : IPropertyReadOnly
    {
        #region Private Fields

        private MagicPropListBase list;

        #endregion

        #region Initialization
        public HelpTitleBarStrategy(MagicPropListBase propList)
        {
            list = propList;
        }
        #endregion

        #region IPropertyReadOnly Members

        /// <summary>
        /// The default is ignored. A Popup border always locks the title bar, in line with the
        /// cascade in HelpBorderStyleStrategy.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            return list.BorderStyle == com.torrimex.util.BorderType.Popup;                        
        }

        #endregion
    }
}
