/*
 * Extends IEnvironmentElement with a settable observable collection of its properties.
 */
using System.Collections.ObjectModel;

namespace EnvironmentEditorLib.EnvironmentData
{
    public interface IEnvironmentElementEx : IEnvironmentElement
    {
        ObservableCollection<IEnvironmentElementProperty> Properties { get; set; }
    }
}
