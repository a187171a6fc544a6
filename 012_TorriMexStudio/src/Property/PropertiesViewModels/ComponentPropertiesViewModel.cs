/*
 * View model for component properties. It registers cabinet-file, project-file, help-file and
 * assembly-path strategies keyed by PropType, so the shared base class uses them for those
 * properties. It also builds the class name from the list's localized model type.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.Component;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels
{
    public class ComponentPropertiesViewModel : PropertiesViewModel
    {
        /// <summary>
        /// This is null when BaseList is not a MagicPropListBase, and GetClassName then throws on
        /// it.
        /// </summary>
        MagicPropListBase list { get { return this.BaseList as MagicPropListBase; } }

        public ComponentPropertiesViewModel(IPropertyListContainer line) : base(line)
        {
            strategies[PropType.CabinetFileName] = new CabinetFileNameStrategy(line, PropType.CabinetFileName);
            strategies[PropType.ProjectFileName] = new ProjectFileNameStrategy(line, PropType.ProjectFileName);
            strategies[PropType.HelpFile] = new HelpFileStrategy(line);
            strategies[PropType.Path] = new DotNetAssemblyPathStrategy(line, PropType.Path);
        }

        public override string GetClassName()
        {
            // The model type's name is the key for the localized lookup.
            string className = Localization.GetStringByDefaultKey(list.ModelType.ToString());

            return string.Format("{0}", className);
        }
    }
}
