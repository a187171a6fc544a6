/*
 * Hides its property unconditionally. It derives from no base class and keeps no view model or
 * property list.
 */
using TorriMex.Common.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlDisplayFieldOldStrategy :  IPropertyVisible
    {
       
        public bool IsVisible(bool defaultVisibility)
        {
            return false;
        }
    }
}
