namespace com.torrimex.util
{
    /// <summary>
    /// CallbackType values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum CallbackType
    {
        DataElementChanged = 0,
        OVERWRITE_MAIN_PROGRAM_CONFIRMATION_CALLBACK = 1,
        CALLBACK_TYPE_STUDIO = 2,
        /// <summary>
        /// The progress of a long engine operation: its maximum, then each step.
        /// </summary>
        PROGRESS_BAR_CALLBACK = 3,
    }
}
