namespace Torrimex.iBolt.Common.Extensions
{
    using System.Windows.Controls;

    using Torrimex.iBolt.Common;

    /// <summary>
    /// The user control extension.
    /// </summary>
    public static class UserControlExtension
    {
        #region Public Methods and Operators

        /// <summary>
        /// The set ui debug mode.
        /// </summary>
        /// <param name="userControl">
        /// The user control.
        /// </param>
        /// <param name="isInDesignMode">
        /// The is in design mode.
        /// </param>
        public static void SetUIDebugMode(this UserControl userControl, bool isInDesignMode)
        {
            // Delegates to the shared UIContextService instance.
            UIContextService.Instance.SetUIDebugMode(userControl, isInDesignMode);
        }

        #endregion
    }
}
