/*
 * Maps a data line and a column id to a validation identifier.
 */
using TorriMex.Studio.Validation;


namespace ObneLio.HybridStudio.Navigation
{
    internal interface IValidatableItemViewNavigationHelper
    {
        IValidationId GetValidationID(object dataLine, int columnID);
    }
}
