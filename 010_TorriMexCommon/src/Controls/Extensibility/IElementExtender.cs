using System.Windows;

namespace TorriMex.Common.Controls.Extensibility
{
    /// <summary>
    /// Specifies an interface for extender objects which 
    /// can be attached to any given FrameworkElement. 
    /// </summary>
    public interface IElementExtender
    {
        /// <summary>
        /// Initializes the object and attaches it to the desired element.
        /// </summary>
        /// <param name="element"></param>
        void AttachTo(FrameworkElement element);

        /// <summary>
        /// Detaches from the current element. ElementExtenderBase makes this a no-op when not
        /// attached.
        /// </summary>
        void Detach();
    }
}
