/*
 * Hides this property on every control, ignoring the passed default visibility.
 */
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control {

    class ControlLinkFieldOldStrategy : IPropertyVisible
    {
        public bool IsVisible(bool defaultVisibility)
        {
            return false;
        }
    }

}
