/*
 * Hides the user state identifier property on every form, whatever visibility the grid proposes.
 * Unlike the other form strategies, it needs no view model or property list.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
    class FormUserStateIdentifierStrategy : IPropertyVisible
    {
        /// <summary>
        /// Hide UserStateIdentifier property.
        /// </summary>
        /// <param name="defaultVisibility"></param>
        /// <returns>false</returns>
        public bool IsVisible(bool defaultVisibility)
        {
            return false;
        }
    }
}
