namespace Studio.VSIntegration.Helpers
{
    /// <summary>
    /// Values of ComplexValue.Expression.
    /// </summary>
    internal static class COMPLEX_VALUE_EXP_TYPE
    {
        /// <summary>
        /// No expression.
        /// </summary>
        public const int NONE = 0;
    }
}
