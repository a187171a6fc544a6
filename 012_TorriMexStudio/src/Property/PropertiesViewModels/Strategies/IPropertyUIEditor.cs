/*
 * Strategy supplying the System.Drawing.Design UITypeEditor used to edit a property.
 */
using System.Drawing.Design;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies
{
    public interface IPropertyUIEditor
    {
        UITypeEditor GetEditor();
    }
}
