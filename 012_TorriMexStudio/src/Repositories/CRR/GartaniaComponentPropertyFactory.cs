using System.ComponentModel;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Repositories.CRR
{
    /// <summary>
    /// Links each packaged-module property type to the property name of GartaniaCompPropDetails
    /// that holds its value.
    /// </summary>
    public class GartaniaComponentPropertyFactory : PropertyWithBindingFactory
    {
        /// <summary>
        /// Init Gartania Component Properties
        /// </summary>
        public GartaniaComponentPropertyFactory(GartaniaCompPropDetails MgxpaCompProp)
            : base((INotifyPropertyChanged)MgxpaCompProp)
        {
            InitPropertyDescriptions();
        }

        /// <summary>
        /// Each ValuePropertyName must match a property name on GartaniaCompPropDetails exactly, or
        /// the binding finds nothing.
        /// </summary>
        private void InitPropertyDescriptions()
        {
            propertyDescriptions[PropType.CabinetFileName] = new PropertyDescription() { ValuePropertyName = "CabinetFileName" };
            propertyDescriptions[PropType.ProjectFileName] = new PropertyDescription() { ValuePropertyName = "ProjectFileName" };
            // The LoadImmediate row binds to the Immediate property; the names differ.
            propertyDescriptions[PropType.LoadImmediate] = new PropertyDescription() { ValuePropertyName = "Immediate" };
            propertyDescriptions[PropType.HelpFile] = new PropertyDescription() { ValuePropertyName = "HelpFile" };
            propertyDescriptions[PropType.Helpkey] = new PropertyDescription() { ValuePropertyName = "HelpKey" };
        }
    }
}
