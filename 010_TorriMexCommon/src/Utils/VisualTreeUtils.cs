using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TorriMex.Common.Utils {
    /// <summary>
    /// This class goal is to provide useful extension methods for Visual Trees.
    /// </summary>
    public static class VisualTreeUtils {
        /// <summary>
        /// This extension method examines the element (and all its visual ancestors)
        /// until it finds an ancestror of the expected type.
        /// </summary>
        /// <param name="element">The staring point for finding the ancestor</param>
        /// <typeparam name="T">The expected type of the required ancestor</typeparam>
        /// <returns>The required ancestor, or null if no ancestor with the specified type was found</returns>
        public static T FindAncestorOrSelf<T>(this DependencyObject element) where T : DependencyObject {
            // Walks visual parents only, so an element outside a visual tree is checked just for
            // itself before the loop ends with null.
            while (element != null) {
                T ancestor = element as T;
                if (ancestor != null)
                    return ancestor;
                // A null element here would throw inside the helper, so the loop condition guards
                // it before each step up.
                element = System.Windows.Media.VisualTreeHelper.GetParent(element);
            }
            return null;
        }

        /// <summary>
        /// Resolves the ItemsControl that generated the container rather than walking the visual
        /// tree; returns null if the item was not produced by an ItemsControl.
        /// </summary>
        public static DependencyObject GetParentComboBox(DependencyObject comboBoxItem)
        {
            return ItemsControl.ItemsControlFromItemContainer(comboBoxItem);
        }

        /// <summary>
        /// This extension method examines the element (and all its visual ancestors)
        /// until it finds an ancestror of the expected type.
        /// </summary>
        /// <param name="element">The staring point for finding the ancestor</param>
        /// <param name="result">The required ancestor, or null if no ancestor with the specified type was found</param>
        /// <typeparam name="T">The expected type of the required ancestor</typeparam>
        /// <returns>True if an ancestor with the specified type was found</returns>
        public static bool FindAncestorOrSelf<T>(this DependencyObject element, out T result) where T : DependencyObject {
            // Same search as the overload above, including the element itself; the bool is just a
            // null check on the result.
            result = element.FindAncestorOrSelf<T>();            
            return result != null;            
        }

        /// <summary>
        /// Returns whether the current element is a child of some other element.
        /// </summary>
        /// <typeparam name="T">The expected type of the required ancestor</typeparam>
        /// <param name="element">The current element, we are checking that its a child of some other element</param>
        public static bool IsChildOf<T>(this DependencyObject element) where T : DependencyObject
        {
            // The element itself counts, so an element that is already a T returns true.
            return element.FindAncestorOrSelf<T>() != null;
        }

        public static bool FindAncestor<T>(this DependencyObject element, out T result) where T : DependencyObject {
            result = element.FindAncestor<T>();
            return result != null;
        }

        /// <summary>
        /// Unlike FindAncestorOrSelf, this steps to the parent before testing, so the starting
        /// element is never returned.
        /// </summary>
        public static T FindAncestor<T>(this DependencyObject element) where T : DependencyObject {
            while (element != null) {
                element = System.Windows.Media.VisualTreeHelper.GetParent(element);
                T ancestor = element as T;
                if (ancestor != null) return ancestor;
            }

            return null;
        }
        /// <summary>
        /// Returns the topmost element reached through visual parents; a null input gives null and
        /// an element with no parent returns itself.
        /// </summary>
        public static DependencyObject GetRootVisualParent(this DependencyObject element)
        {
            DependencyObject lastElementWithValidParent = null;
            while (element != null)
            {
                lastElementWithValidParent = element;
                element = System.Windows.Media.VisualTreeHelper.GetParent(element);
            }

            if (lastElementWithValidParent == null)
                return null;
            else
                return lastElementWithValidParent;
        }

        /// <summary>
        /// Returns all visual descendants of the given type.
        /// </summary>
        public static List<T> GetDescendants<T>(this DependencyObject parent) where T : UIElement
        {
            // Depth-first, parent before its children, in child index order.
            List<T> ret = new List<T>();

            int sizeChilds = VisualTreeHelper.GetChildrenCount(parent);
            if (sizeChilds > 0)
            {
                for (int i = 0; i < sizeChilds; i++)
                {
                    // The cast throws if any visual child is not a UIElement, for example a
                    // non-UIElement Visual in a template.
                    UIElement child = (UIElement)VisualTreeHelper.GetChild(parent, i);
                    if (child is T)
                        ret.Add((T)child);

                    // Recursion depth equals tree depth, so a very deep tree uses stack
                    // proportionally.
                    ret.AddRange(GetDescendants<T>(child));
                }

                return ret;
            }
            else return new List<T>();
        }

        public static IEnumerable<Control> FindInputElements(this Panel panel)
        {
            try
            {
                // ToArray forces the lazy walk inside the try so that tree errors are caught here
                // instead of at the caller.
                return panel.FindChildren<Control>().Where(c => c.Focusable).ToArray();
            }
            catch
            {
                // Any failure during the walk yields an empty set rather than a partial one.
                return new Control[0];
            }
        }

        public static bool IsInputElement(DependencyObject element)
        {
            Control control = element as Control;
            if (control == null)
                return false;

            // All four conditions must hold, so a collapsed or disabled control is never treated
            // as an input element.
            if (!control.Focusable || !control.IsTabStop || !control.IsEnabled || !control.IsVisible)
				return false;

			// ignore scroll viewer as not particuarly useful imput element?
			if (control is ScrollViewer)
				return false;
			
			return true;                
        }

        public static Control FindFirstParentOrSelfInputElement(this DependencyObject element)
        {
            try
            {
                // The starting element is tested first, then each Control ancestor in turn.
                do
                {
                    if (IsInputElement(element))
                        return (Control)element;

                    // Skips non-Control visuals between controls, since FindAncestor only stops on
                    // a Control.
                    element = element.FindAncestor<Control>();

                } while (element != null);

                return null;
            }
            catch
            {
                return null;
            }

        }

        public static Control FindFirstParenInputElement(this DependencyObject element)
        {
            try
            {
                // Starts from the first Control ancestor, so the element itself is never returned.
                element = element.FindAncestor<Control>();
                while (element != null)
                {
                    if (IsInputElement(element))
                        return (Control)element;

                    element = element.FindAncestor<Control>();
                }

                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The null check runs eagerly here; the iterator below would otherwise defer all work
        /// until enumeration.
        /// </summary>
        public static IEnumerable<T> FindChildren<T>(this DependencyObject element) where T : DependencyObject
        {
            if (element == null)
                return Enumerable.Empty<T>();

            return FindChildrenIterator<T>(element);            
        }
        
        private static IEnumerable<T> FindChildrenIterator<T>(DependencyObject element) where T : DependencyObject
        {
            if (element is Visual)
            {
                // Only Visuals are walked; a non-Visual element yields nothing rather than
                // throwing from VisualTreeHelper.
                int childrenCount = VisualTreeHelper.GetChildrenCount(element);
                for (int i = 0; i < childrenCount; i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(element, i);
                    T childT = child as T;
                    if (childT != null)
                        yield return childT;

                    // Skips the recursive iterator for leaves, avoiding allocating one nested
                    // enumerator per leaf.
                    if (child != null && VisualTreeHelper.GetChildrenCount(child) > 0)
                    {
                        var childrenOfChild = FindChildrenIterator<T>(child);
                        if (childrenOfChild != null)
                            foreach (var childOfChild in childrenOfChild)
                                yield return childOfChild;
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first: a match deep in the first child's subtree wins over a shallower match in a
        /// later sibling.
        /// </summary>
        public static T GetFirstChildOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            if (element == null)
                return null;
            return GetFirstChildOfTypeIterator<T>(element);
        }
        private static T GetFirstChildOfTypeIterator<T>(DependencyObject element) where T : DependencyObject
        {
            int childrenCount = VisualTreeHelper.GetChildrenCount(element);
            for (int i = 0; i < childrenCount; i++)
            {
                var child = VisualTreeHelper.GetChild(element, i);
                T childT = child as T;
                if (childT != null)
                    return childT;

                if (child != null && VisualTreeHelper.GetChildrenCount(child) > 0)
                {
                    T childOfChild = GetFirstChildOfTypeIterator<T>(child);
                    if (childOfChild != null)
                        return childOfChild;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns only the child at index 0, not the first of any particular type.
        /// </summary>
        public static DependencyObject GetFirstChild(this DependencyObject element)
        {
            if (element == null || VisualTreeHelper.GetChildrenCount(element) == 0)
                return null;
            else
                return VisualTreeHelper.GetChild(element, 0);
        }

        public static T GetFirstChild<T>(this DependencyObject element) where T : DependencyObject
        {
            if (element == null || VisualTreeHelper.GetChildrenCount(element) == 0)
                return null;
            else
                return VisualTreeHelper.GetChild(element, 0) as T;
        }

        /// <summary>
        /// Follows the first child down level times; level 0 returns the element itself, and
        /// running out of children yields null at every later step.
        /// </summary>
        public static T GetChildAtLevel<T>(this DependencyObject element, int level) where T : DependencyObject
        {
            DependencyObject child = element;
            for (int i = 0; i < level; i++)
            {
                child = child.GetFirstChild();
            }
            return child as T;
        }

        /// <summary>
        /// Keeps the outermost match, so the walk always continues to the root rather than stopping
        /// at the first T.
        /// </summary>
        public static T FindLastElement<T>(this FrameworkElement element) where T : DependencyObject
        {
            T lastFoundElement = null;
            while (element != null)
            {
                T tElement = element as T;
                if (tElement != null)
                {
                    lastFoundElement = tElement;
                }

                // Prefers the logical parent, then the templated parent, then the visual parent,
                // so it can leave a template to reach its owner.
                if (element.Parent != null)
                {
                    element = element.Parent as FrameworkElement;
                }
                else if (element.TemplatedParent != null)
                {
                    element = element.TemplatedParent as FrameworkElement;
                }
                else
                {
                    // A visual parent that is not a FrameworkElement ends the walk.
                    element = VisualTreeHelper.GetParent(element) as FrameworkElement;
                }
            }

            return lastFoundElement;
        }

        public static FrameworkElement FindChildByName(this FrameworkElement element, string childName)
        {

            // Throws if element is null; there is no null guard here.
            var childrenCount = VisualTreeHelper.GetChildrenCount(element);

            for (int childIndex = 0; childIndex < childrenCount; childIndex++)
            {
                FrameworkElement child = VisualTreeHelper.GetChild(element, childIndex) as FrameworkElement;
                // Depth-first: the first name match in child order wins, searched before later
                // siblings.
                if (child != null && child.Name == childName)
                    return child;
                else if (child != null)
                {
                    FrameworkElement found = FindChildByName(child, childName);
                    if (found != null)
                        return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Direct children come from the logical tree where possible, but their descendants are
        /// found through the visual tree via FindChildren.
        /// </summary>
        public static IEnumerable<T> FindAllChildren<T>(this DependencyObject source) where T : DependencyObject
    {
        if (source == null)
        {
                yield break;
        }
            var childeren = source.GetChildObjects();
            foreach (var child in childeren)
            {
                if (child != null && child is T)
                {
                    yield return (T)child;
                }

                foreach (T descendant in FindChildren<T>(child))
                {
                    yield return descendant;
                }
            }

    }

    /// <summary>
    /// This static method is used to retrieve the child elements of a parent.
    /// Content and framework elements are enumerated through the LogicalTreeHelper class; other Visual objects are enumerated through the VisualTreeHelper class.
    /// </summary>
    /// <param name="parent">Parent DependencyObject to find children of</param>
    /// <returns>IEnumerable of DependencyObject</returns>
    public static IEnumerable<DependencyObject> GetChildObjects(this DependencyObject parent)
        {
            if (parent == null) yield break;

            if (parent is ContentElement || parent is FrameworkElement)
            {
                //use the logical tree for content / framework elements
                foreach (object obj in LogicalTreeHelper.GetChildren(parent))
                {
                    var depObj = obj as DependencyObject;
                    // Logical children may include plain objects such as strings; only
                    // DependencyObjects are yielded.
                    if (depObj != null) yield return (DependencyObject)obj;
                }
            }
            else if (parent is Visual)
            {
                //use the visual tree for other visuals
                int count = VisualTreeHelper.GetChildrenCount(parent);
                for (int i = 0; i < count; i++)
                {
                    yield return VisualTreeHelper.GetChild(parent, i);
                }
            }
        }
    }
}
