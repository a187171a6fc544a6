namespace TorriMex.Studio.Validation
{
    /// <summary>
    /// Names what a rule of a ValidationRulesSet checks: a property of the element's property list
    /// (PropertyValidationId) or one of its data members (DataValidationId). The rules set keys its
    /// rules by these ids, so each kind compares and hashes by value.
    /// </summary>
    public interface IValidationId
    {
    }
}
