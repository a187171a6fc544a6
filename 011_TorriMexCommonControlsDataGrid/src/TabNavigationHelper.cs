/*
 * Moves keyboard focus among the focusable elements of the DataGrid row that holds the focused
 * element. These are found under its DataGridCellsPanel, or else under the first Panel of its
 * DataGridRow. Steps forward and back wrap around the ends of that list. Callers can also focus an
 * element by index or ask whether focus is on the panel's first TextBox.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TorriMex.Common.Utils;
using System.Collections.Generic;

namespace TorriMex.Common.Controls.DataGrid
{
    internal static class TabNavigationHelper
    {
        public static int MoveFocusToNextItemCircular(FocusNavigationDirection direction)
        {
            var focusedElement = Keyboard.FocusedElement as FrameworkElement;
            if (focusedElement == null)
                return -1; //Fail, unknown focused element

            var uiElements = GetItemsInPanel(focusedElement)
                .Where(i => i.IsVisible)
                .Where(i => IsNotZoomableButton(i))
                .ToList();

            if (uiElements == null || uiElements.Count == 0)
                return -1; //Fail, no next element found

            int currentItemIndex = uiElements.IndexOf(focusedElement);
            // When focus is outside the list, IndexOf gives -1. Next then steps to index 0, and
            // any other direction starts from 0 and wraps to the last element.
            if (currentItemIndex < 0 && direction != FocusNavigationDirection.Next)
                currentItemIndex = 0;
            int currentElementIndex = GetNextElementIndex(currentItemIndex, uiElements.Count, direction);
            uiElements[currentElementIndex].Focus();
            return currentElementIndex;
        }

        private static bool IsNotZoomableButton(UIElement element)
        {
            var button = element as System.Windows.Controls.Button;
            if (button == null)
                return true;

            return UIUtils.GetAncestor<Zoomable>(button) == null;
        }

        public static void MoveFocusToItemIndex(int index)
        {
            var focusedElement = Keyboard.FocusedElement as FrameworkElement;
            if (focusedElement == null)
                return; //Fail, unknown focused element

            // The index is applied to the unfiltered list, without the visibility and
            // Zoomable-button filters that MoveFocusToNextItemCircular uses. It must lie within
            // that list.
            var uiElements = GetItemsInPanel(focusedElement);
            if (uiElements == null || uiElements.Count == 0)
                return; //Fail, no next element found

            var targetElement = uiElements[index];
            targetElement.Focus();
        }

        public static bool IsFocusedElementTheFirstTextBoxInPanel()
        {
            var focusedElement = Keyboard.FocusedElement as FrameworkElement;
            if (focusedElement == null)
                return false; //Fail, unknown focused element

            var uiElements = GetItemsInPanel(focusedElement);
            if (uiElements == null || uiElements.Count == 0)
                return false; //Fail, no next element found

            // If no TextBox exists, i ends at Count, which IndexOf never returns, so the result is
            // false.
            var i = 0;
            for (; i < uiElements.Count; ++i)
            {
                if (uiElements[i] is TextBox)
                    break;
            }

            int currentItemIndex = uiElements.IndexOf(focusedElement);
            return currentItemIndex == i;
        }

        public static int GetNextElementIndex(int currentItemIndex, int len, FocusNavigationDirection direction)
        {
            // Every direction other than Next counts as backward. C# % keeps the dividend's sign,
            // so a negative result is shifted by len. With len 4, index 0 backward gives -1 and
            // then 3, and index 3 forward gives 0. len must be positive.
            int direcationFactor = ((direction == FocusNavigationDirection.Next) ? 1 : -1);
            int output = (currentItemIndex + direcationFactor) % len;
            if (output < 0)
                return output + len;  //solves C# mod of negative numbers bug
            return output;
        }

        public static IList<UIElement> GetItemsInPanel(FrameworkElement currentElement)
        {
			Panel itemsControl = currentElement.FindAncestorOrSelf<DataGridCellsPanel>();
            if (itemsControl == null)
                itemsControl = currentElement.FindAncestorOrSelf<DataGridRow>().GetFirstChildOfType<Panel>();
            return GetItemsInPanel(itemsControl);
        }

        public static IList<UIElement> GetItemsInPanel(Panel panel)
        {
            if (panel == null)
                return new List<UIElement>(0);

            // Cells themselves are excluded, so only the focusable content inside them is
            // returned; a null panel yields an empty list.
            return panel.FindChildren<UIElement>()
                    .Where(kid => kid.Focusable && !(kid is DataGridCell))
                    .ToList<UIElement>();
        }
    }
}
