/*
 * Enforces the dependency chain between a help window's border style, title bar and system menu
 * after a property value is set.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using System.Drawing.Design;
using TorriMex.Studio.Repositories;
using TorriMex.Studio.Repositories.Models;
using TorriMex.Studio.Utils;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Help
{
    public class HelpBorderStyleStrategy : ISetPropertyData
    {
        #region Private Fields

        private MagicPropListBase list;
        #endregion

        #region Initialization

        public HelpBorderStyleStrategy(MagicPropListBase list)
        {
            this.list = list;
        }
        #endregion

        #region ISetPropertyData Members

        /// <summary>
        /// The old and new values are ignored, and the rule reads the list's current state. The
        /// title bar is cleared first so the second check sees the change. For example, Popup
        /// border with TitleBar true and SystemMenu true ends with both false. This matches the
        /// read-only rules in HelpTitleBarStrategy and HelpSystemMenuStrategy.
        /// </summary>
        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            if (list.BorderStyle == BorderType.Popup)
                list.TitleBar = false;

            if(!list.TitleBar)
                list.SystemMenu = false;
        }

        #endregion
    }
}
