/*
 * Strategy contract reporting, as a bool, whether a property affects appearance.
 */
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies
{
    public interface IAffectAppearance
    {
        bool AffectsAppearance();
    }
}
