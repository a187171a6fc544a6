/*
 * Configures a zoomable column with a description. Its zoom always selects a variable, and its
 * description is read from the item's Description property.
 */
using TorriMex.Studio.Project;

namespace TorriMex.Studio.Utils.ColumnFactories
{
    internal class MgVarColumnFactory : ZoomableColumnWithDescriptionFactoryBase
    {
        public override object GetZoomType()
        {
            return ZoomType.SelectVariable;
        }

        public override string GetDescriptionPropertyName()
        {
            return "Description";
        }
    }
}
