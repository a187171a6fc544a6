/*
 * Optionally marks keyboard focus on screen: when enabled, a got-focus event attaches a
 * FocusAdorner to the focused element and records it in an attached property, and the matching
 * lost-focus event looks that adorner up on the same element and removes it from its adorner
 * layer. When disabled, both handlers return at once.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;

namespace TorriMex.Studio.Utils
{
    internal class FocusVisualizer
    {
        private bool visualizeFocus;

        public FocusVisualizer(bool visualizeFocus)
        {
            this.visualizeFocus = visualizeFocus;
        }

        public static readonly DependencyProperty FocusAdornerProperty = DependencyProperty.RegisterAttached(
            "FocusAdorner", typeof(Adorner), typeof(EnhancedFocusScope),
            new UIPropertyMetadata(null /* default value */, null /* PropertyChangedCallback */));

        public static Adorner GetFocusAdorner(DependencyObject obj)
        {
            return (Adorner)obj.GetValue(FocusAdornerProperty);
        }

        public static void SetFocusAdorner(DependencyObject obj, Adorner value)
        {
            obj.SetValue(FocusAdornerProperty, value);
        }

        public void GotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            // The flag is fixed at construction, so a disabled visualizer never touches the visual
            // tree.
            if (!visualizeFocus)
            {
                return;
            }

            // Null when the source is not a FrameworkElement. The layer lookup is then not made
            // and no layer is found, so the element is skipped.
            FrameworkElement newFocus = e.OriginalSource as FrameworkElement;
            AdornerLayer al = newFocus != null ? AdornerLayer.GetAdornerLayer(newFocus) : null;
            if (al != null)
            {
                FocusAdorner oldAdorner = new FocusAdorner(newFocus);
                // The adorner is stored on the element so LostKeyboardFocus can find and remove
                // this exact instance; a second got-focus on the same element replaces the stored
                // reference.
                SetFocusAdorner(newFocus, oldAdorner);

                if (oldAdorner != null)
                {
                    al.Add(oldAdorner);
                }
            }
        }

        public void LostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            if (!visualizeFocus)
            {
                return;
            }

            FrameworkElement newFocus = e.OriginalSource as FrameworkElement;
            // Elements that are not FrameworkElements, or that have no adorner layer above them,
            // are skipped.
            AdornerLayer al = newFocus != null ? AdornerLayer.GetAdornerLayer(newFocus) : null;
            if (al != null)
            {
                Adorner oldAdorner = GetFocusAdorner(newFocus);
                if (oldAdorner != null)
                {
                    al.Remove(oldAdorner);
                }
            }
        }
    }
}
