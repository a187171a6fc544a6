using System.Collections.Generic;

namespace Torrimex.iBolt.Common.StudioError
{
    /// <summary>
    /// A component's adaptor that checks its settings and returns the studio errors found
    /// (GenericDataGridValidationRule checks a grid row through it).
    /// </summary>
    public interface IComponentValidationStudio
    {
        List<StudioErrorTask> ValidateObj(StudioErrorTask errorTaskToUse, ComponentConfigUtils configUtils, object dataObject, bool isPartialValidation);
    }

    /// <summary>
    /// An environment editor item that checks itself and returns the studio errors found.
    /// </summary>
    public interface IEnvEditorValidationStudio
    {
        List<StudioErrorTask> ValidateObj(StudioErrorTask errorTaskToUse);
    }
}
