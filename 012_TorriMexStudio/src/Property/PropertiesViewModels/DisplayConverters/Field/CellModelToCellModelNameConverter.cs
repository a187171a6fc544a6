/*
 * Displays the name of the cell model attached to the container's property list. The grid's value
 * argument is ignored and the name is read from the container at each call.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Repositories.Models;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Field
{
    public class CellModelToCellModelNameConverter : ModelConverter
    {
        private IPropertyListContainer container;

        public CellModelToCellModelNameConverter(IPropertyListContainer container)
        {
            this.container = container;
        }

        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Type sourceType)
        {
            // Read-only: no source type is accepted for converting back.
            return false;
        }

        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context,
                                          System.Globalization.CultureInfo culture, object value, System.Type destinationType)
        {
            string modelName = null;

            // Without a cell model the result is null, which the grid shows as empty.
            if (container.PropList.CellModel != null)
            {
                // Follows the model reference to its referenced element and expects it to be a
                // Model.
                modelName =
                    ((Model)
                        container.PropList.CellModel.GetModelReference().ReferencedElement).Name;
            }
            
            return modelName;
        }
    }
}
