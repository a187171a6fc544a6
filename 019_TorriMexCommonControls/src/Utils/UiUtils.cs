/*
 * Static WPF helpers that walk the visual tree to find descendants or ancestors by type and
 * predicate, and pick which dependency property holds an input control's edited value so its
 * binding can be pushed back to the source. They also build WinForms ImageLists from horizontal
 * image strips and provide small focus, resource and dispatcher utilities. The tree searches are
 * recursive and depth-first, each child being tested before its own subtree. UpdateBoundSource
 * asks HasEditableProperty before GetEditableProperty, because the latter throws for types it does
 * not list. The logger is the only shared state, and only IsParkableElement writes to it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Input;
using log4net;
using log4net.Core;
using TorriMex.Common.Controls.Extensions;
using TorriMex.Common.Controls.MgAutoComplete;


using System.Windows.Threading;
using System.Drawing;
using System.IO;

namespace TorriMex.Common.Controls.Utils
{
    public static class UiUtils
    {

        /// <summary>
        /// Name of the editable text box part inside a ComboBox control template.
        /// </summary>
        public const string ComboBox_EditableTextBoxName = "PART_EditableTextBox";
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region IsComboBoxEditableTextBox

        public static Boolean IsComboBoxEditableTextBox(this FrameworkElement frameworkElement)
        {
            return frameworkElement is TextBox && frameworkElement.Name.Equals(ComboBox_EditableTextBoxName);
        }

        public static TextBox GetEditableTextBox(this ComboBox comboBox)
        {
            // Gives null when the template has no element of this name or that element is not a
            // TextBox.
            return comboBox.Template.FindName(ComboBox_EditableTextBoxName, comboBox) as TextBox;
        }
        #endregion

        #region GetVisualChild

        /// <summary>
        /// Depth-first search that returns the first T found and tests each child before its
        /// subtree. Siblings are tried only when a child's subtree has no match. Example: children
        /// A (a Border holding a TextBox) and B (a TextBox) return the TextBox inside A.
        /// </summary>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default(T);

            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    child = GetVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }

        public static T GetVisualChild<T>(Visual parent, Predicate<T> predicate, SearchOrder searchOrder) where T : Visual
        {
            // FirstToLast searches forward, and any other SearchOrder value searches backward.
            return GetVisualChild(parent, predicate, searchOrder == SearchOrder.FirstToLast);
        }


        /// <summary>
        /// Indices are 1-based so one loop serves both directions, and index - 1 is passed to
        /// GetChild. With 3 children, a backward search visits 2, 1 and 0. A child that is a T but
        /// fails the predicate is still searched below.
        /// </summary>
        private static T GetVisualChild<T>(Visual parent, Predicate<T> predicate, bool FromTheStart) where T : Visual
        {
            Int32 ChildrenCount = VisualTreeHelper.GetChildrenCount(parent);

            Int32 From = 1;
            Int32 To = ChildrenCount;
            Int32 Step = 1;

            if (!FromTheStart)
            {
                From = ChildrenCount;
                To = 1;
                Step = -1;
            }

            // The test is chosen by direction. With no children, forward is From=1, To=0 and
            // backward is From=0, To=1, so the loop never runs and null is returned.
            for (int index = From; FromTheStart ? index <= To : index >= To; index += Step)
            {
                Visual visual = (Visual)VisualTreeHelper.GetChild(parent, index - 1);
                T FoundChild = visual as T;

                if (FoundChild != null)
                {
                    if (predicate(FoundChild))
                        return FoundChild;
                }

                FoundChild = GetVisualChild(visual, predicate, FromTheStart);

                if (FoundChild != null)
                    return FoundChild;
            }

            return null;
        }

        /// <summary>
        /// Gives the first focusable, visible Control in forward depth-first order, or null.
        /// </summary>
        public static Control GetFirstParkableControl(Visual control)
        {
            return GetVisualChild<Control>(control, x => x.Focusable && x.IsVisible, SearchOrder.FirstToLast); 
        }

        /// <summary>
        /// The backward search still tests a child before its descendants, so a focusable container
        /// wins over the controls inside it.
        /// </summary>
        public static Control GetLastParkableControl(Visual control)
        {
            return GetVisualChild<Control>(control, x => x.Focusable && x.IsVisible, SearchOrder.LastToFirst);
        }

        /// <summary>
        /// Gathers every match in depth-first pre-order. A match's descendants are searched as
        /// well, so nested matches are all included.
        /// </summary>
        public static List<T> GetVisualChildren<T>(Visual parent, Predicate<T> predicate) where T : Visual
        {
            List<T> children = new List<T>();
            AddVisualChildren(children, parent, predicate);

            return children;
        }

        private static void AddVisualChildren<T>(ICollection<T> children, Visual parent, Predicate<T> predicate) where T : Visual
        {
            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);

            for (int childIndex = 0; childIndex < numVisuals; childIndex++)
            {
                Visual visual = (Visual)VisualTreeHelper.GetChild(parent, childIndex);
                T derivedVisual = visual as T;
                if (derivedVisual != null && predicate(derivedVisual))
                    children.Add(derivedVisual);

                AddVisualChildren(children, visual, predicate);
            }
        }
        #endregion

        #region GetImageList

        public static System.Windows.Forms.ImageList GetImageList(Stream imageStream, int width, int height)
        {
            // Magenta is the transparent colour when the caller gives none.
            return GetImageList(imageStream, width, height, System.Drawing.Color.Magenta);
        }

        /// <summary>
        /// A null stream yields an empty list with default settings. ImageSize must be set before
        /// AddStrip, which splits the bitmap into width-sized images; a 64x16 strip with width 16
        /// gives 4 images. AddStrip throws when the strip height differs or the width is not a
        /// multiple.
        /// </summary>
        public static System.Windows.Forms.ImageList GetImageList(Stream imageStream, int width, int height, System.Drawing.Color transparentColor)
        {
            System.Windows.Forms.ImageList images = new System.Windows.Forms.ImageList();

            if (imageStream == null)
                return images;
            
            images.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            images.ImageSize = new System.Drawing.Size(width, height);

            System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(imageStream);
            images.Images.AddStrip(bmp);

            images.TransparentColor = transparentColor;

            return images;
        }

        public static System.Windows.Forms.ImageList GetImageList(System.Drawing.Bitmap  bitmap, int width, int height, System.Drawing.Color transparentColor)
        {
            System.Windows.Forms.ImageList images = new System.Windows.Forms.ImageList();

            if (bitmap == null)
                return images;

            images.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            images.ImageSize = new System.Drawing.Size(width, height);

            // Same strip rules as the stream overload, but the caller's bitmap is added directly.
            images.Images.AddStrip(bitmap);
            images.TransparentColor = transparentColor;

            return images;
        }

        /// <summary>
        /// The strip is cut with the list's existing ImageSize, so it must match that size's rules.
        /// </summary>
        public static void AppendToImageList(System.Windows.Forms.ImageList imageList, Stream imageStream)
        {
            System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(imageStream);
            imageList.Images.AddStrip(bmp);
        }

        #endregion

        /// <summary>
        /// Finds a public static field by its exact name on the runtime type or its bases.
        /// "ContentProperty" on a Button resolves to ContentControl.ContentProperty. The name must
        /// include the Property suffix, and null means no such field.
        /// </summary>
        public static DependencyProperty GetDependencyPropertyByName(DependencyObject depObj, string propertyName)
        {
            var fieldInfo = depObj.GetType().GetField(propertyName, BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
            if (fieldInfo == null)
                return null;

            var dp = (DependencyProperty)fieldInfo.GetValue(depObj);
            return dp;
        }

        #region GetEditableProperty

        /// <summary>
        /// CheckBox, Label and TextBlock have properties in GetEditableProperty but are not listed
        /// here, so UpdateBoundSource skips them.
        /// </summary>
        public static Boolean HasEditableProperty(DependencyObject element)
        {
            if (element == null)
                return false;

            return element is IProvideEditablePropertyInfo 
                || element is TextBox 
                || element is ComboBox 
                || element is MgAutoCompleteBox;
        }

        /// <summary>
        /// Checks run in order. The interface comes first so custom controls choose their own
        /// property. CheckBox precedes ToggleButton because it derives from it, while other toggle
        /// buttons give null. Any unlisted type throws.
        /// </summary>
        public static DependencyProperty GetEditableProperty(DependencyObject element)
        {
            if (element == null)
                return null;

            if (element is IProvideEditablePropertyInfo)
            {
                return ((IProvideEditablePropertyInfo)element).GetEditableProperty();

            }
            else if (element is TextBox)
            {
                return TextBox.TextProperty;

            }
            else if (element is CheckBox)
            {
                return ToggleButton.IsCheckedProperty;

            }
            else if (element is ComboBox)
            {
                ComboBox comboBox = (ComboBox)element;
                // An editable combo's value is its typed text, and a non-editable one's value is
                // its selected value.
                if (comboBox.IsEditable)
                    return ComboBox.TextProperty;
                else
                    return Selector.SelectedValueProperty;
            }
            else if (element is MgAutoCompleteBox)
            {
                return MgAutoCompleteBox.TextProperty;

            }
            else if (element is ToggleButton)
            {
                return null;

            }
            else if (element is Label)
            {
                return ContentControl.ContentProperty;
            }
            else if (element is TextBlock)
            {
                return TextBlock.TextProperty;
            }
            else
            {
                throw new ArgumentException("Don't know which property to return for elements of type " + element.GetType().Name);
            }
        }

        /// <summary>
        /// Writes the control's current value to its bound source now, instead of waiting for the
        /// binding's own trigger. Controls with no editable property or no binding on it are left
        /// untouched.
        /// </summary>
        public static void UpdateBoundSource(DependencyObject boundElement)
        {
            if (HasEditableProperty(boundElement))
            {
                DependencyProperty dp = UiUtils.GetEditableProperty(boundElement);
                if (dp != null)
                {
                    BindingExpression b = BindingOperations.GetBindingExpression(boundElement, dp);
                    if (b != null)
                        b.UpdateSource();
                }
            }
        }

        #endregion

        /// <summary>
        /// Starts at the parent, so the element itself is never returned. Null comes back when the
        /// root is passed without a T.
        /// </summary>
        public static T GetAncestor<T>(Visual childElement) where T : Visual
        {
            DependencyObject parent = childElement;
            do
            {
                parent = VisualTreeHelper.GetParent(parent);
            } while (parent != null && (parent as T) == null);
            return (T)parent;
        }

        public static bool AreWithinSameFocusScope(DependencyObject OldFocusObject, DependencyObject NewFocusObject)
        {
            var result = true;
            // False when there is no previous focus object or the two objects sit in different
            // focus scopes.
            if (OldFocusObject == null || FocusManager.GetFocusScope(OldFocusObject) != FocusManager.GetFocusScope(NewFocusObject))
                result = false;

            return result;
        }

        /// <summary>
        /// Applies the same focusable-and-visible test as the parkable searches, but also requires
        /// a FrameworkElement and logs each rejection at Finer level.
        /// </summary>
        public static bool IsParkableElement(Visual element)
        {
            if (element == null)
                return false;

            if (!(element is FrameworkElement))
            {
                LoggingExtensions.LogMessage(log, Level.Finer, "Item is not a framework element - not accepted");
                return false;
            }

            FrameworkElement fe = (FrameworkElement)element;

            if (!String.IsNullOrEmpty(fe.Name))
                LoggingExtensions.LogMessage(log, Level.Finer, "Control name is {0}", fe.Name);

            if (!fe.Focusable || !fe.IsVisible)
            {
                LoggingExtensions.LogMessage(log, Level.Finer, "Control is not parkable: Focusable={0}, Visible={1}", fe.Focusable, fe.IsVisible);
                return false;
            }

            return true;
        }

        
        /// <summary>
        /// Visual refresh is used to avoid toggling in certain controls when painting changes quickly followed by the Paint request.
        /// </summary>
        public static void ForceVisualRefresh()
        {
            // Queues a no-op at Render priority and pumps a nested frame until it completes.
            // Pending work at Render or higher priority, including layout and data binding, runs
            // before this returns. This blocks the caller and can re-enter other handlers.
            DispatcherOperation doo = Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() => { }), DispatcherPriority.Render);
            DispatcherFrame frame = new DispatcherFrame();
            doo.Completed += (innerSender, e) => frame.Continue = false;
            Dispatcher.PushFrame(frame);
        }

        #region Extensions

        #region FrameworkElement

        public static void AddDictionary(this FrameworkElement element, String path)
        {
            ResourceDictionary dic = new ResourceDictionary();
            // The path must be an absolute URI, such as a pack URI; a relative string throws
            // UriFormatException.
            dic.Source = new Uri(path, UriKind.Absolute);
            element.Resources.MergedDictionaries.Add(dic);
        }

        /// <summary>
        /// Walks upward from the element itself, overwriting the result at each named Control. The
        /// outermost named Control below the first DataGridCell, or below the root, is returned.
        /// Example: TextBox txtA inside UserControl ucB returns ucB.
        /// </summary>
        public static Control GetNamedAncestor(this FrameworkElement childElement)
        {
            FrameworkElement parent = childElement;
            Control foundControl = null;
            do
            {
                if (parent is Control && !String.IsNullOrEmpty(parent.Name))
                    foundControl = (Control)parent;

                parent = (FrameworkElement)VisualTreeHelper.GetParent(parent);
            } while (parent != null && !(parent is DataGridCell));   //We stop at DataGridCell because DataGrids are tricky. Use DataGrid.GetRowColumnIndex if you need the column!

            return foundControl;
        }

        #endregion

        #endregion
    }
}
