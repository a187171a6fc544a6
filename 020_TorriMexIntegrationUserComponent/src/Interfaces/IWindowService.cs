using System.Windows.Controls;

namespace TorriMex.Integration.UserComponents.Interfaces
{
    /// <summary>
    /// This interface is expected to be implemented by HTMLHost component (which can be found in HTMLHost.dll).
    /// </summary>
    public interface IWindowService
    {
        /// <summary>
        /// Set the desired content element of component data screen.
        /// </summary>
        /// <param name="element">Content element.</param>
        void SetContentElement (Control element);
        /// <summary>
        /// Show the configuration dialog of the component.
        /// </summary>
        /// <returns>Return value irrelvant.</returns>
        bool? ShowDialog();
        /// <summary>
        /// Get the title for the window containing the component content element.
        /// </summary>
        string GetTitle { get; }
    }
}
