/*
 * IFocusManager moves, sets and reports keyboard focus within a managed element and picks eligible
 * focus targets. MoveFocusTo takes a flag for deferring on failure. IFocusManagerProvider returns
 * the manager for a given element.
 */
using System.Windows;
using System.Windows.Input;

namespace TorriMex.Common.Controls
{
    public interface IFocusManager
    {
        void UpdateFocus();
        
        bool MoveFocus(FocusNavigationDirection direction);
         
        bool MoveFocusTo(FrameworkElement element, bool deferOnFailure);

        FrameworkElement FocusedElement { get;  }
        
        FrameworkElement GetEligibleFocusTarget(FrameworkElement hintElement);
    }

    public interface IFocusManagerProvider
    {
        IFocusManager GetFocusManager(FrameworkElement managedElement);
    }
}
