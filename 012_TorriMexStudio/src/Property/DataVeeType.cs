namespace TorriMex.Studio.Property
{
    /// <summary>
    /// Values of a control's data binding as DataVee() gives them.
    /// </summary>
    public static class DataVeeType
    {
        /// <summary>
        /// The control is bound to no variable.
        /// </summary>
        public const int DATAVEE_NUMBER_NONE_VAL = 0;
    }
}
