using TorriMex.Studio.Property.PropertiesViewModels;

namespace TorriMex.Studio.Property
{
    internal static class PropertyUtils
    {
        public static string GetSpecificPropertyName(PropertiesViewModel ViewModel, PropType proptype)
        {
            // Example: a line named Width gives "Width_".
            return ViewModel.PropLines[proptype].Name + "_"; //add "_" to the base class prop name to try to find the name of the prop in the specific lang dictionary
        }
    }
}
