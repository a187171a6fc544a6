/*
 * Specializes the file-picking strategy so the property's dialog filters for .NET assemblies,
 * building the filter text at construction.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Repositories.Models;
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Component
{
    public class DotNetAssemblyPathStrategy : FileStrategy
    {
        public DotNetAssemblyPathStrategy(IPropertyListContainer container, PropType propType)
            : base(container, propType)
        {
            // The resource string is used as a format pattern, and the fragment matching .dll and
            // .exe files is inserted into it, so one filter entry covers both file kinds.
            string dotNetFileFilter = string.Format(Properties.Resources.DotNetAssembliesFilter, "|*.dll;*.exe");
            extraData = new FileDialogData(dotNetFileFilter, Resources.FileOpen_s, true, true);
        }
    }
}
