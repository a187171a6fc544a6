/*
 * Contract for an element that owns a property list, exposing the raw list, its view model and
 * title, and a lookup from a property name to its validation id.
 */
namespace TorriMex.Studio.DataElement
{
    using TorriMex.Studio.Forms;
    using TorriMex.Studio.Property;
    using TorriMex.Studio.Property.PropertiesPresenters;
    using TorriMex.Studio.Property.PropertiesViewModels;
    using TorriMex.Studio.Validation.PropertiesValidation;

    /// <summary>
    /// Represents an element that has its own property list.
    /// </summary>
    public interface IPropertyListContainer : ISelectableObject, IPropertiesFilter
    {
        MagicPropList PropList { get; }

        PropertiesViewModel PropertiesViewModel { get; }

        /// <summary>
        /// The flag chooses whether clearing raises a property-changed notification.
        /// </summary>
        void ClearProperties(bool raiseOnPropertyChanged);

        string PropertyListTitle { get; }        

        PropertyValidationId FindPropertyFactoryBoundValidationID(string propertyName);
    }
}
