namespace Torrimex.iBolt.Common.TypeValidators
{
    /// <summary>
    /// Checks a value against a Magic type's format (date, time, numeric picture).
    /// </summary>
    public interface IMagicTypeValidator
    {
        bool ValidateFormat(object value);
    }
}
