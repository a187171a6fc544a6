namespace Torrimex.iBolt.Common
{
    /// <summary>
    /// Interface to provide a model for a combo item
    /// </summary>
    public interface IComboProperties
    {
        string DisplayValue { get; set; }
        /// <summary>
        /// SelectedValue is typed as object, so consumers must cast it back.
        /// </summary>
        object SelectedValue { get; set; }
    }
}
