/*
 * Tracks and restores keyboard focus among the elements inside one templated control that carry a
 * non-empty Identifier attached property. Focus changes pass through MoveFocusTo, which resolves
 * any element to its nearest identified ancestor, focuses it, and records the result through the
 * private FocusedElement setter. That setter stores both the element and a shortened identifier in
 * focusedControlIdentifier. UpdateFocus and MoveFocus use the stored identifier to place a
 * SpecializedVisualTreeEnumerator over the control's visual tree, then step to the remembered
 * element or to the next one that qualifies. TemplatedControl must be set before UpdateFocus does
 * anything, and the enumerator never descends into an identified element, so each identified
 * element is a single focus stop.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using TorriMex.Common.Utils;
using log4net;
using System.Reflection;
using log4net.Core;

namespace TorriMex.Common.Controls
{
    /// <summary>
    /// The object handling focus switching for a given control. The focus manager takes care of restoring and reporting
    /// the focused element within the managed control -- whether it is in-process or an embedded control.
    /// A managed element is one that is marked with the Identifier attached property. The value of the identifier is
    /// what is reported back from the focus manager with its TemplatedControl, FocusedElement and MoveFocus methods.
    /// </summary>
    public class TemplateFocusManager : IFocusManager
    {
        /// <summary>
        /// Splits an identifier into a group part and the rest; identifiers that share the text up
        /// to and including the first marker are treated as one focus stop (see
        /// GetFocusingIdentifier).
        /// </summary>
        private const string ControlNamePrefixMarker = "_";
        private static ILog log = log4net.LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        /// <summary>Identifier Attached Property</summary>
        public static readonly DependencyProperty IdentifierProperty = DependencyProperty.RegisterAttached("Identifier", typeof(string), typeof(TemplateFocusManager), new UIPropertyMetadata(""));
        public static string GetIdentifier(DependencyObject obj)
        {
            return (string)obj.GetValue(IdentifierProperty);
        }
        public static void SetIdentifier(DependencyObject obj, string value)
        {
            obj.SetValue(IdentifierProperty, value);
        }
        /// <summary>MoveFocusToInnerElement Attached Property</summary>
        /// <remarks>
        /// Set in XAML (or Code) to indicate that when focus is about to be given to this element - second one (or more) should be set instead.
        /// In order to support WPF traditional parking, this function is called _two_ (or more) times so it is responsible for keeping track of its own state.
        /// Element that uses this property is also responsible to set the property back to 'false' when not needed anymore (normally this is when focus is about to be removed from it)
        /// </remarks>
        public static readonly DependencyProperty MoveFocusToInnerElementProperty = DependencyProperty.RegisterAttached("MoveFocusToInnerElement", typeof(bool), typeof(TemplateFocusManager), new UIPropertyMetadata(false));
        public static bool GetMoveFocusToInnerElement(DependencyObject obj)
        {
            return (bool)obj.GetValue(MoveFocusToInnerElementProperty);
        }
        public static void SetMoveFocusToInnerElement(DependencyObject obj, bool value)
        {
            obj.SetValue(MoveFocusToInnerElementProperty, value);
        }
        /// <summary>
        /// Shortened identifier of the remembered focus stop, as produced by GetFocusingIdentifier.
        /// Empty means nothing is remembered, which makes FocusedElement return null and makes
        /// UpdateFocus start from the first stop. MoveFocusTo may set it without an element when
        /// deferring.
        /// </summary>
        private string focusedControlIdentifier = "";

        /// <summary>
        /// The key is used only by ToString, whose hash code tags this manager in log messages.
        /// </summary>
        public TemplateFocusManager(object managerKey)
        {
            ManagerKey = managerKey;
        }

        private object ManagerKey { get; set; }

        //------------------------------------------
        // IFocusManager Implementation
        //------------------------------------------
        #region IFocusManager Implementation

        public FrameworkElement TemplatedControl
        {
            get { return currentControl; }
            set
            {
                log.DebugFormat("Replacing templated control of {0}", this);
                currentControl = value;
            }
        }

        /// <returns>The focused element.</returns>
        public FrameworkElement FocusedElement
        {
            // Prefers the live keyboard focus when it still resolves to the remembered identifier,
            // so another member of the same group (for example 'Row_2' when 'Row_' is stored) is
            // returned; otherwise it falls back to the stored element even if that no longer
            // matches.
            get
            {
                if (string.IsNullOrEmpty(focusedControlIdentifier))
                    return null;
                if (MatchFocusedControlIdentifier(Keyboard.FocusedElement as Visual))
                {
                    return (Keyboard.FocusedElement as FrameworkElement);
                }
                if (!MatchFocusedControlIdentifier(focusedElement))
                {
                    log.LogMessage(Level.Finer, "The focused element {0}, does not match the identifier {1}", focusedElement, focusedControlIdentifier);
                }
                return focusedElement;
            }
            private set
            {
                // Ignores a switch from an exact ComboBox to an exact ScrollViewer, which keeps
                // the combo box remembered; subclasses of either type do not pass this exact type
                // comparison.
                if (focusedElement != null && value != null && (focusedElement.GetType() == typeof(ComboBox) && value.GetType() == typeof(ScrollViewer)))
                {
                    log.DebugFormat("focusedElement==ComboBox && value==ScrollViewer");
                    return;
                }
                log.DebugFormat("Changing focused element of {0} from '{1}' to id of '{2}'", this, focusedControlIdentifier, value);
                focusedElement = value;
                if (value != null)
                {
                    // Stores the resolved, shortened identifier instead of the element's own
                    // value, so later matching works against the identified ancestor.
                    focusedControlIdentifier = GetFocusingIdentifier(value);
                    log.DebugFormat("Saving current focus by {0}: {1}", this, focusedControlIdentifier);
                }
                else
                {
                    focusedControlIdentifier = "";
                    log.DebugFormat("Focused element value was cleared for focus manager {0}", this);
                }
                log.LogStackTrace(Level.Finest, 10);
            }
        }
        public override string ToString()
        {
            return "Focus manager "+ManagerKey.GetHashCode();
        }
        public void UpdateFocus()
        {
            using (log4net.NDC.Push("TFM-UpdateFocus"))
            {
                // Without a root there is no tree to enumerate, so nothing is restored.
                if (TemplatedControl == null)
                    return;
                log.DebugFormat("Restoring focus by {0} to {1}", this, focusedControlIdentifier);
                FrameworkElement focusEligibleSibling;
                // With nothing remembered, the enumerator starts on the first qualifying element.
                // Otherwise it is placed on the element that matches the remembered identifier, or
                // it is reset when none matches.
                VisualTreeEnumerator enumerator = GetVisualEnumerator(string.IsNullOrEmpty(focusedControlIdentifier) ? FocusNavigationDirection.First : FocusNavigationDirection.Next);
                focusEligibleSibling = enumerator.Current as FrameworkElement;
                // If the current item does not qualify, as can happen after the reset in
                // GetVisualEnumerator, one step forward moves to the next qualifying element; when
                // the remembered element was found, it is focused again.
                if (!IsParkableChildElement(focusEligibleSibling))
                {
                    enumerator.MoveNext();
                    focusEligibleSibling = enumerator.Current as FrameworkElement;
                }
                if (focusEligibleSibling != null)
                {
                    // MoveFocusTo already saves the keyboard-focused element; the assignment below
                    // then replaces it with the enumerated element itself.
                    if (MoveFocusTo(focusEligibleSibling))
                    {
                        FocusedElement = focusEligibleSibling;
                        return;
                    }
                    log.DebugFormat("Failed restoring focus: IsVisible = {0}, Focusable = {1}", focusEligibleSibling.IsVisible, focusEligibleSibling.Focusable);
                }
            }
        }
        /// <returns>Whether the focus was moved successfully (or will be moved later)</returns>
        public bool MoveFocusTo(FrameworkElement targetElement, bool deferOnFailure = false)
        {
            // Computed before focusing, so success is judged by whether keyboard focus ends on
            // anything that resolves to the same shortened identifier, and that includes
            // descendants of the target's identified ancestor.
            string focusEligibleElementIdentifier = GetFocusingIdentifier(targetElement);
            log.LogMessage(Level.Finer, "Moving focus to {0} ({1})", focusEligibleElementIdentifier, targetElement);
            // Climbs from the target to its nearest identified ancestor; the result is null when
            // the climb reaches the templated control or the top of the tree first.
            var focusElement = GetEligibleFocusTarget(targetElement);
            if (focusElement == null)
                return false;

            if (!focusElement.IsParkableElement())
                return false;
            // The result of Focus is not required by the identifier comparison below; it only
            // gates the inner-element loop.
            bool success = focusElement.Focus();
            if (GetFocusingIdentifier(Keyboard.FocusedElement as FrameworkElement) == focusEligibleElementIdentifier)
            {
                var currentFocusedElement = Keyboard.FocusedElement as FrameworkElement;
                // Each pass moves focus one step forward and reads it again, so elements that
                // chain MoveFocusToInnerElement are followed until one has the flag cleared or a
                // move fails.
                while (GetMoveFocusToInnerElement(currentFocusedElement) && success)
                {
                    log.LogMessage(Level.Finer, "Shifting focus to inner element");
                    success = currentFocusedElement.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                    currentFocusedElement = Keyboard.FocusedElement as FrameworkElement;
                }
                // An editable combo box gets one further forward move, whether or not the
                // inner-element loop ran.
                if (currentFocusedElement is ComboBox)
                {
                    ComboBox combobx = (ComboBox)currentFocusedElement;
                    if (combobx.IsEditable)
                    {
                        log.LogMessage(Level.Finer, "Updating focus on editable combo box.");
                        combobx.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                    }
                }
                // Records whichever element ended up with keyboard focus, which may be an inner
                // element rather than the target.
                SaveCurrentFocus();
                log.LogMessage(Level.Finer, "Focus was moved successfully.");
                return true;
            }

            // Deferring stores only the identifier and leaves the stored element unchanged, so a
            // later UpdateFocus or FocusedElement read can pick the target up; the caller is told
            // the move succeeded.
            if (deferOnFailure)
            {
                log.LogMessage(Level.Finer, "Deferring focus change");
                focusedControlIdentifier = focusEligibleElementIdentifier;
                return true;
            }
            log.LogMessage(Level.Finer, "Failed moving focus to {0} ({1})", focusEligibleElementIdentifier, targetElement);
            
            return false;
        }

        /// <summary>
        /// Recursive upward search in which an element without an Identifier is replaced by its
        /// nearest FrameworkElement ancestor, skipping plain visuals. Returns null for null input,
        /// for the templated control itself, and when the walk runs off the tree, so elements
        /// outside the managed control resolve to nothing.
        /// </summary>
        public FrameworkElement GetEligibleFocusTarget(FrameworkElement element)
        {
            if (element == null)
                return null;
            if (element == TemplatedControl)
                return null;
            if (string.IsNullOrEmpty(TemplateFocusManager.GetIdentifier(element)))
            {
                DependencyObject parent = element;
                do
                {
                    parent = VisualTreeHelper.GetParent(parent);
                } while (parent != null && !(parent is FrameworkElement));
                return GetEligibleFocusTarget(parent as FrameworkElement);
            }
            return element;
        }
        
        public bool MoveFocus(FocusNavigationDirection direction)
        {
            // Forces the stored position forward even when keyboard focus cannot be moved.
            return MoveFocusToNextParkable(direction, true);
        }
        #endregion
        //------------------------------------------
        // Private Implementation
        //------------------------------------------
        #region Private Implementation

        internal bool MoveFocusToNextParkable(FocusNavigationDirection direction, bool forceFocus)
        {
            log.LogSeparator(Level.Finer);
            log.LogMessage(Level.Finer, "Moving focus from {0} to next parkable control", focusedControlIdentifier);
            // Look for the new focus candidate
            FrameworkElement element = FindNextParkable(direction);
            if (element != null)
            {
                // The candidate is stored directly only when the focus move fails and forceFocus
                // is set, so later navigation continues from it.
                if (!(MoveFocusTo(element) || !forceFocus))
                {
                    FocusedElement = element;
                }
            }
            // Reports whether a candidate was found, not whether focus actually moved.
            return (element != null);
        }

        #region Private functions
        //------------------------------------------
        // Focused element control
        //------------------------------------------
        private FrameworkElement focusedElement;
        private FrameworkElement currentControl;

        /// <summary>
        /// Enumeration criterion: an element qualifies only if it is not the root, is parkable, and
        /// has its own non-empty Identifier.
        /// </summary>
        private bool IsParkableChildElement(Visual element)
        {
            if (element == TemplatedControl)
            {
                log.LogMessage(Level.Finer, "Element is the templated control - cannot be focused.");
                return false;

            }
            if (!element.IsParkableElement())
            {
                return false;
            }

            if (string.IsNullOrEmpty(TemplateFocusManager.GetIdentifier(element)))
            {
                log.LogMessage(Level.Finer, "The element does not have an identifier - cannot be focused.");
                return false;
            }

            return true;
        }
        private VisualTreeEnumerator GetVisualEnumerator(FocusNavigationDirection direction)
        {
            // First and Last are passed to the enumerator as Next and Previous, and the difference
            // is handled by the initial step below.
            FocusNavigationDirection tempDir = direction;
            switch (direction)
            {
                case FocusNavigationDirection.First:
                    tempDir = FocusNavigationDirection.Next; break;
                case FocusNavigationDirection.Last:
                    tempDir = FocusNavigationDirection.Previous; break;
            }
            VisualTreeEnumerator enumerator = new SpecializedVisualTreeEnumerator(TemplatedControl, delegate(Visual item)
            {
                return IsParkableChildElement(item);
            }, tempDir);
            switch (direction)
            {
                case FocusNavigationDirection.First:
                case FocusNavigationDirection.Last:
                    enumerator.MoveNext();
                    break;
                case FocusNavigationDirection.Next:
                case FocusNavigationDirection.Previous:
                    // Positions the enumerator on the remembered stop with the same identifier
                    // test the FocusedElement getter uses, so any member of a group prefix
                    // matches.
                    if (!enumerator.MoveTo(item => MatchFocusedControlIdentifier(item) && item.IsParkableElement()))
                    {
                        enumerator.Reset();
                    }
                    break;
            }
            return enumerator;
        }

        internal FrameworkElement FindNextParkable(FocusNavigationDirection direction)
        {
            VisualTreeEnumerator enumerator = GetVisualEnumerator(direction);
            log.LogSeparator(Level.Finer);
            // For First and Last, GetVisualEnumerator already stands on the answer; for Next and
            // Previous it stands on the current stop, so one more step is needed.
            if ( (direction != FocusNavigationDirection.First ) && (direction != FocusNavigationDirection.Last ) )
            {
                // Stepping past the end wraps around by resetting and taking the first element in
                // this direction. For example, with stops A, B and C and C remembered, Next yields
                // A.
                if (!enumerator.MoveNext())
                {
                    enumerator.Reset();
                    enumerator.MoveNext();
                }
            }
            // Null when no element qualifies.
            return enumerator.Current as FrameworkElement;
        }

        /// <summary>
        /// Resolves the element to its identified ancestor and cuts that identifier after the first
        /// ControlNamePrefixMarker. For example, 'Row_12' becomes 'Row_' and 'Name' stays 'Name'.
        /// '_Row' also stays whole, because a marker at position 0 is not treated as a prefix.
        /// </summary>
        private string GetFocusingIdentifier(FrameworkElement element)
        {
            if (element == TemplatedControl)
                return "";
            element = GetEligibleFocusTarget(element);
            if (element == null)
                return "";
            string toBeFocusedControlIdentifier = TemplateFocusManager.GetIdentifier(element);
            var prefixLength = toBeFocusedControlIdentifier.IndexOf(ControlNamePrefixMarker);
            if (prefixLength <= 0)
            {
                // name does not contain a suffix. This is a whole-named element
                prefixLength = toBeFocusedControlIdentifier.Length;
            }
            else
            {
                // add 1 to the prefix length to include the suffix part
                prefixLength = prefixLength + 1;
            }
            toBeFocusedControlIdentifier = toBeFocusedControlIdentifier.Substring(0, prefixLength);
            log.DebugFormat("Identifier of {0} is {1}.", element, toBeFocusedControlIdentifier);
            return toBeFocusedControlIdentifier;
        }

        /// <summary>
        /// A stored identifier that ends in the marker is a group prefix and is matched with
        /// StartsWith; any other identifier must be equal. An empty stored identifier or element
        /// identifier never matches.
        /// </summary>
        private bool MatchFocusedControlIdentifier(Visual visual)
        {
            if (string.IsNullOrEmpty(focusedControlIdentifier))
                return false;
            FrameworkElement element = visual as FrameworkElement;
            if (element == null)
                return false;
            string elementName = GetFocusingIdentifier(element);
            if (string.IsNullOrEmpty(elementName))
                return false;
            if (focusedControlIdentifier.EndsWith(ControlNamePrefixMarker))
                return elementName.StartsWith(focusedControlIdentifier);
            else
                return string.Equals(elementName, focusedControlIdentifier);
        }

        #endregion

        /// <summary>
        /// Identifies current focus within the focused area.
        /// </summary>
        private void SaveCurrentFocus()
        {
            // When focus is on no FrameworkElement, null is stored, and that clears the remembered
            // identifier.
            FrameworkElement currentElement = Keyboard.FocusedElement as FrameworkElement;
            this.FocusedElement = currentElement;
            log.DebugFormat("Focused element {0} saved focus manager {1}", currentElement, this);
        }

        #endregion
    }
    /// <summary>
    /// Visual tree enumerator for the focus manager that treats each identified element as a leaf.
    /// </summary>
    internal class SpecializedVisualTreeEnumerator : VisualTreeEnumerator
    {
        public SpecializedVisualTreeEnumerator(Visual parentElement, Predicate<Visual> criteria, FocusNavigationDirection direction)
            : base(parentElement)
        {
            Criteria = criteria;
            Direction = direction;
        }
        /// <summary>
        /// Reporting no children for an identified element keeps the enumeration from going inside
        /// it. If the root itself carries an Identifier, it reports no children, so its tree yields
        /// no stops.
        /// </summary>
        protected override int GetChildrenCount(System.Windows.Media.Visual currentElement)
        {
            if (string.IsNullOrEmpty(TemplateFocusManager.GetIdentifier(currentElement)))
                return base.GetChildrenCount(currentElement);
            else  // if visual tree has an identifier, we don't want to enter its child elements - it is a specialized control.
                return 0;
        }

    }
}
