  /*
   * Static WPF helpers that walk visual and logical trees, decide which dependency property holds
   * a control's value, and turn that choice into binding paths, source and target updates and
   * validation errors. They also build WinForms ImageLists from image strips and defer work until
   * an element is loaded. GetEditableProperty and HasEditableProperty make the value-property
   * decision, and GetFullBindingPath, GetEditedValueInfo and UpdateBoundSource build on it. The
   * static EditableProperties list is shared state: AddEditableProperty extends it and
   * UpdateBindingTargets reads it. The descendant searches recurse depth-first through
   * VisualTreeHelper children.
   */
  using log4net;
  using log4net.Core;
  using TorriMex.Common.Utils;
  using TorriMex.Studio.Utils.Converters;
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.IO;
  using System.Linq;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Data;
  using System.Windows.Input;
  using System.Windows.Media;
  using System.Windows.Threading;
  using Color = System.Drawing.Color;
  using ColorDepth = System.Windows.Forms.ColorDepth;
  using ImageList = System.Windows.Forms.ImageList;
  using Primitives = System.Windows.Controls.Primitives;
  using Size = System.Drawing.Size;
  
  namespace TorriMex.Common.Controls
  {
  public static class UIUtils
  {
      /// <summary>
      /// Template part name of the TextBox inside an editable WPF ComboBox;
      /// IsComboBoxEditableTextBox and GetEditableTextBox both match on it.
      /// </summary>
      public const string ComboBox_EditableTextBoxName = "PART_EditableTextBox";

      private static ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

      /// <summary>
      /// The path must be an absolute URI, because UriKind.Absolute makes the Uri constructor
      /// reject a relative string before anything is merged.
      /// </summary>
      public static void AddDictionary(this FrameworkElement element, string path)
      {
          var dictionary = new ResourceDictionary();
          dictionary.Source = new System.Uri(path, System.UriKind.Absolute);
          element.Resources.MergedDictionaries.Add(dictionary);
      }
  
  
      /// <summary>
      /// UpdateBindingTargets refreshes the bindings of these properties on every element it
      /// visits. The list only grows, so adding the same property twice makes its targets update
      /// twice per element.
      /// </summary>
      private static List<DependencyProperty> EditableProperties = new List<DependencyProperty>()
      {
          TextBox.TextProperty,
          Primitives.ToggleButton.IsCheckedProperty,
          ComboBox.TextProperty,
          Primitives.Selector.SelectedValueProperty,
          TextBlock.TextProperty
      };
  
      public static void AddEditableProperty(DependencyProperty depProperty)
      {
          EditableProperties.Add(depProperty);
      }
      /// <summary>
      /// Goes through a DependencyPropertyDescriptor for the object's runtime type, so changes to
      /// any dependency property can be observed even when no CLR event exists for it; detaching
      /// needs the same handler instance.
      /// </summary>
      public static void AddPropertyChangedHandler(DependencyObject obj, DependencyProperty dp, EventHandler eventHandler)
      {
          DependencyPropertyDescriptor prop = DependencyPropertyDescriptor.FromProperty(dp, obj.GetType());
  
          prop.AddValueChanged(obj, eventHandler);
      }
      public static void RemovePropertyChangedHandler(DependencyObject obj, DependencyProperty dp, EventHandler eventHandler)
      {
          DependencyPropertyDescriptor prop = DependencyPropertyDescriptor.FromProperty(dp, obj.GetType());
  
          prop.RemoveValueChanged(obj, eventHandler);
      }
      /// <summary>
      /// AddStrip cuts the bitmap into pieces of the list's current ImageSize and appends them
      /// after any images already in the list.
      /// </summary>
      public static void AppendToImageList(ImageList imageList, Stream imageStream)
      {
          Bitmap myBitmap = new Bitmap(imageStream);
          imageList.Images.AddStrip(myBitmap);
      }
      /// <summary>
      /// A null old object counts as a scope change, so a first focus always returns false;
      /// otherwise the two FocusManager scopes are compared by reference.
      /// </summary>
      public static bool AreWithinSameFocusScope(DependencyObject OldFocusObject, DependencyObject NewFocusObject)
      {
          bool fWithinSameFocusScope = true;
  
          if (OldFocusObject == null || FocusManager.GetFocusScope(OldFocusObject) != FocusManager.GetFocusScope(NewFocusObject))
          {
              fWithinSameFocusScope = false;
          }
  
          return fWithinSameFocusScope;
      }
      /// <summary>
      /// Meant for the handler returned by EnsureInvocationAfterLoad; nulling the caller's variable
      /// through ref makes a second call, or a call with null, do nothing.
      /// </summary>
      public static void CancelLoadedEventHandling(FrameworkElement target, ref RoutedEventHandler handler)
      {
          if (handler != null)
          {
              target.Loaded -= handler;
              handler = null;
          }
      }
      /// <summary>
      /// Runs the action at once and returns null when the element is already loaded; otherwise it
      /// returns the pending handler so CancelLoadedEventHandling can drop it before it fires.
      /// </summary>
      public static RoutedEventHandler EnsureInvocationAfterLoad(FrameworkElement target, Action action)
      {
          if (target.IsLoaded)
          {
              action();
              return null;
          }
          else
          {
              // Declared as null first so that the lambda can capture the variable and unsubscribe
              // itself.
              RoutedEventHandler handler = null;
              handler = (sender, args) =>
              {
                  // Unsubscribing before the call keeps the action to the first Loaded event, even
                  // if the element is later unloaded and loaded again.
                  target.Loaded -= handler;
                  action();
              };
  
              target.Loaded += handler;
              return handler;
          }
      }
  
      /// <summary>
      /// Unlike EnsureInvocationAfterLoad, this always waits for the next Loaded event, so on an
      /// element that is already loaded the action runs only after a later reload.
      /// </summary>
      public static void ExecuteOnceOnLoaded(this FrameworkElement element, Action<FrameworkElement> action)
      {
          RoutedEventHandler handler = null;
  
          handler = (s, a) =>
          {
              element.Loaded -= handler;
              action(element);
          };
  
          element.Loaded += handler;
      }
  
  
      /// <summary>
      /// Queues an empty operation at Render priority and runs a nested dispatcher frame until that
      /// operation completes. Work queued at Render priority or higher is processed before the
      /// method returns.
      /// </summary>
      public static void ForceVisualRefresh()
      {
          var frame = new DispatcherFrame();
          Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() => { }), System.Windows.Threading.DispatcherPriority.Render)
              .Completed += (sender, e) => { frame.Continue = false; };
          Dispatcher.PushFrame(frame);
      }
  
      /// <summary>
      /// Moves up through GetParentObject, which prefers logical parents, and returns the first
      /// ancestor of type T. The starting element itself is never returned, and the result is null
      /// once the root is passed.
      /// </summary>
      public static T GetAncestor<T>(this DependencyObject childElement) where T : Visual
      {
          do
          {
              childElement = GetParentObject(childElement);
  
          } while (childElement != null && childElement as T == null);
  
          return childElement as T;
      }
      /// <summary>
      /// Repeats the typed search from each ancestor it finds until the predicate accepts one; the
      /// result is null when none matches.
      /// </summary>
      public static T GetAncestor<T>(this DependencyObject childElement, Predicate<T> match) where T : Visual
      {
          T ret = GetAncestor<T>(childElement);
          while (ret != null)
          {
              if (match(ret))
                  return ret;
  
              ret = GetAncestor<T>(ret);
          }
  
          return ret;
      }
  
      /// <summary>
      /// Needs the exact field name, e.g. "TextProperty" rather than "Text", looked up among public
      /// static fields of the runtime type and its base types. A missing field gives null.
      /// </summary>
      public static DependencyProperty GetDependencyPropertyByName(DependencyObject depObj, string propertyName)
      {
          var depField = depObj.GetType().GetField(propertyName,
              System.Reflection.BindingFlags.FlattenHierarchy | System.Reflection.BindingFlags.Static |
              System.Reflection.BindingFlags.Public);
          if (depField == null)
              return null;
          return (DependencyProperty)depField.GetValue(depObj);
      }
  
      /// <summary>
      /// The order of the checks matters. IProvideEditablePropertyInfo beats the built-in types,
      /// CheckBox is tested before ToggleButton, and Label before ContentControl, because each
      /// later type is a base of the earlier one. Other ToggleButtons and plain ContentControls
      /// give null, and any other type throws.
      /// </summary>
      public static DependencyProperty GetEditableProperty(this DependencyObject element)
      {
          if (element == null)
              return null;
  
          if (element is IProvideEditablePropertyInfo)
          {
              return ((IProvideEditablePropertyInfo)element).GetEditableProperty();
          }
          if (element is TextBox)
          {
              return TextBox.TextProperty;
          }
  
          if (element is TextBlock)
          {
              return TextBlock.TextProperty;
          }
  
          if (element is CheckBox)
          {
              return Primitives.ToggleButton.IsCheckedProperty;
          }
  
          // An editable combo reports Text, a non-editable one reports SelectedValue.
          if (element is ComboBox)
          {
              var comboBox = (ComboBox)element;
              if (comboBox.IsEditable)
              {
                  return ComboBox.TextProperty;
              }
              else
              {
                  return Primitives.Selector.SelectedValueProperty;
              }
          }
  
          if (element is Primitives.ToggleButton)
          {
              return null;
          }
          if (element is Label)
          {
              return ContentControl.ContentProperty;
          }
  
          if (element is ContentControl)
          {
              return null;  // generic usage of ContentControl - currently does not have an editable property.
          }
  
          throw new ArgumentException("Don't know which property to return for elements of type " + element.GetType().Name);
      }
  
  
      /// <summary>
      /// The result is null before the template is applied, when the template lacks the part, or
      /// when the part isn't a TextBox.
      /// </summary>
      public static TextBox GetEditableTextBox(this ComboBox comboBox)
      {
          return comboBox.Template.FindName(ComboBox_EditableTextBoxName, comboBox) as TextBox; // Internal PART_Name of editable child of combobox 
      }
  
      /// <summary>
      /// The inner PART_EditableTextBox of a combo is first replaced by its ComboBox, so the
      /// combo's own value is read. newValue is taken before the switch to a templated parent
      /// implementing IProvideEditablePropertyInfo, so the value comes from the inner element while
      /// the path comes from that parent. Both outputs stay null when no editable property is
      /// found.
      /// </summary>
      public static void GetEditedValueInfo(FrameworkElement editingElement, out string boundPropertyName, out object newValue)
      {
          newValue = null;
          boundPropertyName = null;
  
          if (editingElement.IsComboBoxEditableTextBox() && editingElement.TemplatedParent is ComboBox)
          {
              editingElement = editingElement.TemplatedParent as FrameworkElement;
          }
  
          var editableProperty = GetEditableProperty(editingElement);
  
          if (editableProperty != null)
          {
              newValue = editingElement.GetValue(editableProperty);
          }
  
          // Use the templated parent when it provides its own editable property
          if (editingElement.TemplatedParent is IProvideEditablePropertyInfo)
          {
              editingElement = (FrameworkElement)editingElement.TemplatedParent;
              editableProperty = GetEditableProperty(editingElement);
          }
  
          if (editableProperty != null)
          {
              boundPropertyName = GetFullBindingPath(editingElement);
  
              log.DebugFormat("Bound property path: {0}", boundPropertyName);
          }
      }
  
      /// <summary>
      /// Depth-first search in child order; the visual passed in is not tested itself.
      /// </summary>
      public static Control GetFirstParkableControl(Visual control)
      {
          return GetVisualChild<Control>(control, x => x.Focusable && x.IsVisible, SearchOrder.FirstToLast);
      }
      /// <summary>
      /// Takes the binding path of the element's value property and prefixes the path of the
      /// nearest templated parent that is a Control, recursively. Example: a TextBox bound to
      /// "Street" inside the template of a control whose value is bound to "Address" gives
      /// "Address.Street". A segment of "." gets no extra separator, so "Address" with "." gives
      /// "Address.".
      /// </summary>
      public static string GetFullBindingPath(FrameworkElement element)
      {
          if (element == null)
          {
              return "";
          }
  
          log.LogMessage(Level.Finer, "Calculating full binding path for element {0}", element);
  
          DependencyProperty editableProperty = null;
          string pathSegment = "";
          // Only TextBox, ComboBox and IProvideEditablePropertyInfo pass this check. Any other
          // ContentControl, such as a Label or a CheckBox, falls back to Content, and unsupported
          // types get an empty segment instead of the exception GetEditableProperty would raise.
          if (HasEditableProperty(element))
          {
              editableProperty = GetEditableProperty(element);
          }
          else if (element is ContentControl)
          {
              editableProperty = ContentControl.ContentProperty;
          }
  
          if (editableProperty != null)
          {
              log.LogMessage(Level.Finer, "Retrieving path from property {0}", editableProperty.Name);
  
              // GetBinding returns only a plain Binding, so a MultiBinding or PriorityBinding
              // leaves the segment empty, as does a binding with an empty path.
              Binding b = BindingOperations.GetBinding(element, editableProperty);
              if (b != null)
              {
                  if (b.Path != null)
                  {
                      if (!string.IsNullOrEmpty(b.Path.Path))
                      {
                          pathSegment = b.Path.Path;
                      }
                  }
              }
          }
  
          log.LogMessage(Level.Finer, "Current path segment is {0}", pathSegment);
  
  
          // element starts as the generator and is walked up until it is only as high as most parent relevant elements
          do
          {
              element = (element.TemplatedParent as FrameworkElement);
  
              // keep operating while template parents exist and the template parent is not a control type
              // e.g. The TextBox inside a ComboBox.
          } while (element != null && !(element is Control));
  
          if (element == null) // the root template parent
          {
              log.LogMessage(Level.Finer, "Element does not have a templated parent control. Return value: {0}", pathSegment);
              return pathSegment;
          }
  
          // The recursion ends because each call starts strictly higher in the template chain than
          // the last.
          var parentPath = GetFullBindingPath(element);
          log.LogMessage(Level.Finer, "Element has a templated parent control. Parent path: {0}", parentPath);
  
          if (parentPath != "" && !parentPath.EndsWith(".") && !pathSegment.Equals("."))
          {
              parentPath = parentPath + ".";
          }
          return parentPath + pathSegment;
      }
  
      /// <summary>
      /// Magenta pixels in the strip become transparent.
      /// </summary>
      public static ImageList GetImageList(Stream imageStream, int width, int height)
      {
          return GetImageList(imageStream, width, height, Color.Magenta);
      }
  
      /// <summary>
      /// A null stream gives an empty list with default settings rather than an exception. Depth
      /// and size are set before AddStrip, which cuts the strip into pieces of ImageSize.
      /// </summary>
      public static ImageList GetImageList(Stream imageStream, int width, int height, Color transparentColor)
      {
          var imageList = new ImageList();
          if (imageStream == null)
              return imageList;
  
          imageList.ColorDepth = ColorDepth.Depth24Bit;
          imageList.ImageSize = new Size(width, height);
          Bitmap myBitmap = new Bitmap(imageStream);
          imageList.Images.AddStrip(myBitmap);
          imageList.TransparentColor = transparentColor;
  
          return imageList;
      }
  
      /// <summary>
      /// Same steps as the stream overload, for a bitmap that is already decoded; a null bitmap
      /// gives an empty list.
      /// </summary>
      public static ImageList GetImageList(Bitmap bitmap, int width, int height, Color transparentColor)
      {
          var imageList = new ImageList();
          if (bitmap == null)
              return imageList;
  
          imageList.ColorDepth = ColorDepth.Depth24Bit;
          imageList.ImageSize = new Size(width, height);
          imageList.Images.AddStrip(bitmap);
          imageList.TransparentColor = transparentColor;
  
          return imageList;
      }
      /// <summary>
      /// Children are scanned from last to first, but a matching child is returned before its own
      /// descendants are searched. The result is therefore not always the last match in document
      /// order.
      /// </summary>
      public static Control GetLastParkableControl(Visual control)
      {
          return GetVisualChild<Control>(control, x => x.Focusable && x.IsVisible, SearchOrder.LastToFirst);
      }
  
      /// <summary>
      /// Follows FrameworkElement.Parent only. It returns null at the first logical parent that
      /// isn't a FrameworkElement, or when there is no logical parent at all, as inside a template.
      /// </summary>
      public static T GetLogicalAncestor<T>(this FrameworkElement childElement) where T : FrameworkElement
      {
          do
          {
            childElement = childElement.Parent as FrameworkElement;
  
          } while (childElement != null && childElement as T == null);
  
          return childElement as T;
      }
  
      /// <summary>
      /// Starts with the element itself and keeps the last named Control it passes on the way up.
      /// The result is the outermost named Control below the first DataGridCell reached, or below
      /// the root; that cell is not tested itself.
      /// </summary>
      public static Control GetNamedAncestor(this FrameworkElement childElement)
      {
          FrameworkElement element = childElement;
          Control ret = null;
          do
          {
              if (element is Control && !string.IsNullOrEmpty(element.Name))
              {
                  ret = (Control)element;
              }
  
              element = (FrameworkElement)VisualTreeHelper.GetParent(element);
  
          } while (element != null && !(element is DataGridCell));
  
          return ret;
      }
  
      /// <summary>
      /// Content elements use ContentOperations and then their logical parent, and never reach
      /// VisualTreeHelper, which accepts only visuals. FrameworkElements use their logical parent,
      /// and everything else, or a FrameworkElement without one, falls back to the visual parent.
      /// </summary>
      public static DependencyObject GetParentObject(this DependencyObject child)
      {
          if (child == null)
          {
              return null;
          }
  
          ContentElement contentElement = child as ContentElement;
  
          if (contentElement != null)
          {
              DependencyObject parent = ContentOperations.GetParent(contentElement);
              if (parent != null) return parent;
  
              FrameworkContentElement fce = contentElement as FrameworkContentElement;
              return fce != null ? fce.Parent : null;
          }
  
          FrameworkElement frameworkElement = child as FrameworkElement;
          if (frameworkElement != null)
          {
              DependencyObject parent = frameworkElement.Parent;
              if (parent != null) return parent;
          }
  
          return VisualTreeHelper.GetParent(child);
      }
      /// <summary>
      /// Width in device-independent units at the control's DPI scale, with normal stretch and the
      /// current culture; the black brush only satisfies the constructor and does not change the
      /// width.
      /// </summary>
      public static double GetTextRenderWidth(string text, IFontInfo fontInfo, Control control)
      {
          FormattedText ft = new FormattedText(
              text, System.Globalization.CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight,
              new Typeface(fontInfo.FontFamily, fontInfo.FontStyle, fontInfo.FontWeight, System.Windows.FontStretches.Normal),
              fontInfo.FontSize, System.Windows.Media.Brushes.Black, System.Windows.Media.VisualTreeHelper.GetDpi(control).PixelsPerDip);
          return ft.Width;
      }
      /// <summary>
      /// Any ToggleButton, CheckBox included, gives bool.ToString() text, i.e. "True" or "False". A
      /// non-editable ComboBox gives its Text, unlike GetEditableProperty. A custom editable
      /// property whose value isn't a string gives null, and TextBlock is not handled, so it
      /// throws.
      /// </summary>
      public static string GetValueAsString(object element)
      {
          if (element == null)
          {
              return null;
          }
          if (element is IProvideEditablePropertyInfo)
          {
              return ((DependencyObject)element).GetValue(((IProvideEditablePropertyInfo)element).GetEditableProperty()) as string;
          }
          if (element is TextBox)
          {
              return ((TextBox)element).Text;
          }
          if (element is Primitives.ToggleButton)
          {
              if (((Primitives.ToggleButton)element).IsChecked.Value == false)
              {
                  return false.ToString();
              }
  
              return true.ToString();
          }
          if (element is ComboBox)
          {
              return ((ComboBox)element).Text;
          }
          if (element is Label)
          {
              return ((Label)element).Content.ToString();
          }
  
          throw new ArgumentException("Don't know which property to return for elements of type " + element.GetType().Name);
      }
      /// <summary>
      /// Depth-first search for the first descendant of type T in child order. The parent itself
      /// isn't tested, and null is returned when no such descendant exists.
      /// </summary>
      public static T GetVisualChild<T>(this Visual parent) where T : class
      {
          T t = default(T);
          int count = VisualTreeHelper.GetChildrenCount(parent);
          for (int index = 0; index < count; ++index)
          {
              var v = (Visual)VisualTreeHelper.GetChild(parent, index);
              t = v as T;
              if (t == null)
              {
                  t = GetVisualChild<T>(v);
              }
              if (t != null)
              {
                  break;
              }
          }
  
          return t;
      }
      /// <summary>
      /// Any value other than FirstToLast searches from last to first.
      /// </summary>
      public static T GetVisualChild<T>(this Visual parent, Predicate<T> predicate, SearchOrder searchOrder) where T : Visual
      {
          return GetVisualChild<T>(parent, predicate, searchOrder == SearchOrder.FirstToLast);
      }
      /// <summary>
      /// Depth-first, pre-order collection; matches nested inside other matches are included as
      /// well.
      /// </summary>
      public static List<T> GetVisualChildren<T>(Visual parent, Predicate<T> predicate) where T : Visual
      {
          var ret = new List<T>();
  
          AddVisualChildren(ret, parent, predicate);
  
          return ret;
      }
      /// <summary>
      /// The converter receives three values in the order they are added: the enclosing
      /// DataGridRow's IsSelected, its IsMouseOver, and either the enclosing DataGrid's IsReadOnly
      /// or a constant false.
      /// </summary>
      public static BindingBase GetZoomButtonVisibilityBinding(bool useReadOnly)
      {
          var conv = new ZoomableButtonVisibilityConverter();
          MultiBinding mb = new MultiBinding();
          mb.Converter = conv;
  
          var selectedBinding = new Binding();
          selectedBinding.Path = new PropertyPath("IsSelected");
          selectedBinding.RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor);
          selectedBinding.RelativeSource.AncestorType = typeof(DataGridRow);
  
          var mouseOverBinding = new Binding();
          mouseOverBinding.Path = new PropertyPath("IsMouseOver");
          mouseOverBinding.RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor);
          mouseOverBinding.RelativeSource.AncestorType = typeof(DataGridRow);
  
          mb.Bindings.Add(selectedBinding);
          mb.Bindings.Add(mouseOverBinding);
  
          Binding readOnlyBinding = new Binding();
  
          if (useReadOnly == true)
          {
              readOnlyBinding.RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor);
              readOnlyBinding.RelativeSource.AncestorType = typeof(DataGrid);
              readOnlyBinding.Path = new PropertyPath("IsReadOnly");
          }
          else
          {
              // A binding with a Source and no Path yields the source itself, so the third value
              // is always false.
              readOnlyBinding.Source = false;
          }
  
          mb.Bindings.Add(readOnlyBinding);
          return mb;
      }
      public static BindingBase GetZoomButtonVisibilityBinding()
      {
          return GetZoomButtonVisibilityBinding(false);
      }
      /// <summary>
      /// Narrower than GetEditableProperty: CheckBox, TextBlock and Label give false here even
      /// though GetEditableProperty maps them.
      /// </summary>
      public static bool HasEditableProperty(this DependencyObject element)
      {
          if (element == null)
              return false;
  
          return element is IProvideEditablePropertyInfo || element is TextBox || element is ComboBox;
      }
      /// <summary>
      /// The search starts at the parent, so a Button passed in is not used itself. The command
      /// runs with a null parameter, without checking CanExecute.
      /// </summary>
      public static void InvokeButtonCommand(FrameworkElement element)
      {
          var button = GetAncestor<Button>(element);
          if (button != null && button.Command != null)
          {
              button.Command.Execute(null);
          }
      }
      /// <summary>
      /// Matches on type and name only, so any TextBox given that name outside a combo also counts.
      /// </summary>
      public static bool IsComboBoxEditableTextBox(this FrameworkElement frameworkElement)
      {
          return (frameworkElement is TextBox) && (frameworkElement.Name.Equals(ComboBox_EditableTextBoxName));
      }
      /// <summary>
      /// Same focusable-and-visible test the parkable-control searches use, with logging added;
      /// visuals that aren't FrameworkElements are rejected.
      /// </summary>
      public static bool IsParkableElement(this Visual element)
      {
          if (element == null)
          {
              return false;
          }
  
          if (!(element is FrameworkElement))
          {
              log.LogMessage(Level.Finer, "Item is not a framework element - not accepted");
              return false;
          }
  
          var fe = (FrameworkElement)element;
          if (!string.IsNullOrEmpty(fe.Name))
          {
              log.LogMessage(Level.Finer, "Control name is {0}", fe.Name);
          }
          if (!fe.Focusable || !fe.IsVisible)
          {
              log.LogMessage(Level.Finer, "Control is not parkable: Focusable={0}, Visible={1}", fe.Focusable, fe.IsVisible);
              return false;
          }
  
          return true;
      }
  
      /// <summary>
      /// Uses the element itself when it is a TextBox, otherwise the first TextBox descendant;
      /// nothing happens when there is none.
      /// </summary>
      public static void SetValidationError(FrameworkElement editingElement, string errorMessage)
      {
          var textBox = editingElement as TextBox ?? GetVisualChild<TextBox>(editingElement);
          if (textBox != null)
          {
              SetValidationError(textBox, TextBox.TextProperty, errorMessage);
          }
      }
  
      /// <summary>
      /// Validation.MarkInvalid needs a ValidationError, which in turn needs a rule. This rule
      /// always passes and only fills that slot.
      /// </summary>
      private class DummyValidationRule : ValidationRule
      {
          public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
          {
              return ValidationResult.ValidResult;
          }
      }
  
  
      /// <summary>
      /// Shows the message through WPF validation on the property's binding expression;
      /// ClearValidationError removes it.
      /// </summary>
      public static void SetValidationError(this FrameworkElement element, DependencyProperty property, string errorMessage)
      {
          var binding = BindingOperations.GetBindingExpressionBase(element, property);
          ValidationError validationError = new ValidationError(new DummyValidationRule(), binding);
          validationError.ErrorContent = errorMessage;
          Validation.MarkInvalid(binding, validationError);
      }
  
      public static void ClearValidationError(this FrameworkElement element, DependencyProperty property)
      {
          // Without a binding on the property there is nothing to clear, so the call does nothing.
          var binding = BindingOperations.GetBindingExpressionBase(element, property);
          if (binding != null)
          {
              Validation.ClearInvalid(binding);
          }
      }
      /// <summary>
      /// Walks the tree from obj in FocusNavigationDirection.Next order, accepting every item, and
      /// pulls fresh source values into each binding on the EditableProperties list.
      /// objectToIgnore, compared by reference, is skipped, so its current value isn't replaced by
      /// the source value.
      /// </summary>
      public static void UpdateBindingTargets(Visual obj, DependencyObject objectToIgnore = null)
      {
          var treeEnumerator = VisualTreeHelpers.GetVisualTreeEnumerator(obj, item => true, FocusNavigationDirection.Next);
          while (treeEnumerator.MoveNext())
          {
              var DepObj = treeEnumerator.Current;
              if (DepObj != objectToIgnore)
              {
                  foreach (var prop in EditableProperties)
                  {
                      var bindingExpression = BindingOperations.GetBindingExpressionBase(DepObj, prop);
                      if (bindingExpression != null)
                      {
                          bindingExpression.UpdateTarget();
                      }
                  }
              }
          }
      }
  
      /// <summary>
      /// Pushes the element's current value into its source. Elements rejected by
      /// HasEditableProperty are skipped, and so are properties without a plain Binding, since
      /// GetBindingExpression returns null for multi-bindings.
      /// </summary>
      public static void UpdateBoundSource(DependencyObject boundElement)
      {
          if (UIUtils.HasEditableProperty(boundElement))
          {
              var editableProperty = UIUtils.GetEditableProperty(boundElement);
  
              if (editableProperty != null)
              {
                  var bindingExpression = BindingOperations.GetBindingExpression(boundElement, editableProperty);
                  if (bindingExpression != null)
                  {
                      bindingExpression.UpdateSource();
                  }
              }
          }
      }
      /// <summary>
      /// Only the element's own CommandBindings are searched, comparing Command by reference.
      /// </summary>
      public static CommandBinding GetCommandBinding(FrameworkElement element, RoutedCommand command)
      {
          foreach (var binding in element.CommandBindings)
          {
              if (((CommandBinding)binding).Command == command)
              {
                  return (CommandBinding)binding;
              }
          }
  
          return null;
      }
      /// <summary>
      /// Pre-order: a parent is added before its descendants, and children are still searched below
      /// a parent that doesn't match.
      /// </summary>
      private static void AddVisualChildren<T>(List<T> children, Visual parent, Predicate<T> predicate) where T : Visual
      {
          int count = VisualTreeHelper.GetChildrenCount(parent);
          for (int index = 0; index < count; ++index)
          {
              var v = (Visual)VisualTreeHelper.GetChild(parent, index);
              T t = v as T;
              if (t != null && predicate(t))
              {
                  children.Add(t);
              }
              AddVisualChildren(children, v, predicate);
          }
      }
  
      /// <summary>
      /// The loop index is 1-based and shifted down by one for GetChild. With 3 children,
      /// FromTheStart visits indexes 1, 2, 3 (children 0, 1, 2), otherwise 3, 2, 1. With no
      /// children the loop doesn't run. A child of type T that fails the predicate is still
      /// searched below.
      /// </summary>
      private static T GetVisualChild<T>(Visual parent, Predicate<T> predicate, bool FromTheStart) where T : Visual
      {
          int from = VisualTreeHelper.GetChildrenCount(parent);
          int to = FromTheStart ? 1 : from;
          int start = FromTheStart ? from : 1;
          int step = FromTheStart ? 1 : -1;
  
          for (int index = to; FromTheStart ? index <= start : index >= start; index += step)
          {
              var v = (Visual)VisualTreeHelper.GetChild(parent, index - 1);
              var ret = v as T;
  
              if (ret != null && predicate(ret))
              {
                  return ret;
              }
              else
              {
                  ret = GetVisualChild(v, predicate, FromTheStart);
  
                  if (ret != null)
                  {
                      return ret;
                  }
              }
          }
  
          return default(T);
      }
  }
  }
