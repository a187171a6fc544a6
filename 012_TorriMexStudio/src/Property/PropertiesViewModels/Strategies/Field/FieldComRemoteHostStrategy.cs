/*
 * Shows the COM remote host property only for OLE fields; the grid's default visibility is
 * ignored.
 */
using TorriMex.Studio.DataElement;
using com.torrimex.util;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldComRemoteHostStrategy : FieldStrategyBase, IPropertyVisible
    {
        public FieldComRemoteHostStrategy(IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        {
        }

        public bool IsVisible(bool defaultVisibility)
        {

          return list.IsFieldOle();
        }

    }
}
