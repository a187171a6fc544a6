/*
 * Makes a help window's SystemMenu property read-only while the window has no title bar.
 */
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Help
{
    public class HelpSystemMenuStrategy : IPropertyReadOnly
    {
        #region Private Fields

        private MagicPropListBase list;
        #endregion

        #region Initialization

        public HelpSystemMenuStrategy(MagicPropListBase list)
        {
            this.list = list;
        }
        #endregion

        #region IPropertyReadOnly Members

        /// <summary>
        /// The default is ignored, and the result depends only on the list's current TitleBar
        /// value.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            return !list.TitleBar;                        
        }

        #endregion
    }
}
