using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using TorriMex.Common.Utils;

namespace TorriMex.Common.Controls
{
    /// <summary>
    /// Wraps an editor with a zoom button beside it. The button, or the Zoom command executed on
    /// the control, raises the Zoom event, which the presenters handle to open a selection for the
    /// zoomed value.
    /// </summary>
    public class Zoomable : ContentControl
    {
        #region Dependency properties

        public static readonly RoutedEvent ZoomEvent = EventManager.RegisterRoutedEvent("Zoom", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Zoomable));

        public static readonly DependencyProperty ZoomButtonContentProperty = DependencyProperty.Register("ZoomButtonContent", typeof(object), typeof(Zoomable), new UIPropertyMetadata("..."));

        public static readonly DependencyProperty ZoomButtonStyleProperty = DependencyProperty.Register("ZoomButtonStyle", typeof(Style), typeof(Zoomable), new UIPropertyMetadata(null));

        public static readonly DependencyProperty ZoomButtonVisibilityProperty = DependencyProperty.Register("ZoomButtonVisibility", typeof(Visibility), typeof(Zoomable), new UIPropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(Zoomable), new UIPropertyMetadata(false));

        public static readonly DependencyProperty IsZoomEnabledProperty = DependencyProperty.Register("IsZoomEnabled", typeof(bool), typeof(Zoomable), new UIPropertyMetadata(true));

        /// <summary>
        /// The kind of zoom of an element, an enum value of the application; null when none is set.
        /// </summary>
        public static readonly DependencyProperty ZoomTypeProperty = DependencyProperty.RegisterAttached("ZoomType", typeof(object), typeof(Zoomable), new UIPropertyMetadata(null));

        /// <summary>
        /// The type of the value that a zoom selects, for elements whose binding has no converter.
        /// </summary>
        public static readonly DependencyProperty ZoomValueTypeProperty = DependencyProperty.RegisterAttached("ZoomValueType", typeof(Type), typeof(Zoomable), new UIPropertyMetadata(null));

        public static object GetZoomType(DependencyObject obj)
        {
            return obj.GetValue(ZoomTypeProperty);
        }

        public static void SetZoomType(DependencyObject obj, object value)
        {
            obj.SetValue(ZoomTypeProperty, value);
        }

        public static Type GetZoomValueType(DependencyObject obj)
        {
            return (Type)obj.GetValue(ZoomValueTypeProperty);
        }

        public static void SetZoomValueType(DependencyObject obj, Type value)
        {
            obj.SetValue(ZoomValueTypeProperty, value);
        }

        #endregion

        /// <summary>
        /// The zoom button docked right of the content.
        /// </summary>
        private static readonly ControlTemplate DefaultTemplate = CreateDefaultTemplate();

        public Zoomable()
        {
            Template = DefaultTemplate;
            Focusable = false;
            CommandBindings.Add(new CommandBinding(CommonCommands.ZoomCommand, ZoomCommand_Executed, ZoomCommand_CanExecute));
        }

        private static ControlTemplate CreateDefaultTemplate()
        {
            var button = new FrameworkElementFactory(typeof(Button));
            button.SetValue(Button.CommandProperty, CommonCommands.ZoomCommand);
            button.SetValue(UIElement.FocusableProperty, false);
            button.SetValue(DockPanel.DockProperty, Dock.Right);
            button.SetBinding(ContentControl.ContentProperty, new Binding("ZoomButtonContent") { RelativeSource = RelativeSource.TemplatedParent });
            button.SetBinding(FrameworkElement.StyleProperty, new Binding("ZoomButtonStyle") { RelativeSource = RelativeSource.TemplatedParent });
            button.SetBinding(UIElement.VisibilityProperty, new Binding("ZoomButtonVisibility") { RelativeSource = RelativeSource.TemplatedParent });

            var panel = new FrameworkElementFactory(typeof(DockPanel));
            panel.AppendChild(button);
            panel.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));

            var template = new ControlTemplate(typeof(Zoomable)) { VisualTree = panel };
            template.Seal();
            return template;
        }

        #region Properties

        public object ZoomButtonContent
        {
            get { return GetValue(ZoomButtonContentProperty); }
            set { SetValue(ZoomButtonContentProperty, value); }
        }

        public Style ZoomButtonStyle
        {
            get { return (Style)GetValue(ZoomButtonStyleProperty); }
            set { SetValue(ZoomButtonStyleProperty, value); }
        }

        public Visibility ZoomButtonVisibility
        {
            get { return (Visibility)GetValue(ZoomButtonVisibilityProperty); }
            set { SetValue(ZoomButtonVisibilityProperty, value); }
        }

        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        public bool IsZoomEnabled
        {
            get { return (bool)GetValue(IsZoomEnabledProperty); }
            set { SetValue(IsZoomEnabledProperty, value); }
        }

        /// <summary>
        /// Name of the element inside the content whose value the zoom edits.
        /// </summary>
        public string ZoomTargetElementName { get; set; }

        /// <summary>
        /// True when the zoom reads and writes the bound source property directly, bypassing the
        /// editor's converter.
        /// </summary>
        public bool ZoomDirectlyOnSource { get; set; }

        public event RoutedEventHandler Zoom
        {
            add { AddHandler(ZoomEvent, value); }
            remove { RemoveHandler(ZoomEvent, value); }
        }

        #endregion

        /// <summary>
        /// The zoom is possible while zooming is enabled and the value is not read-only.
        /// </summary>
        private void ZoomCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = IsZoomEnabled && !IsReadOnly;
            e.Handled = true;
        }

        /// <summary>
        /// The zoomed control, the source of the event, is the content, or its element named
        /// ZoomTargetElementName.
        /// </summary>
        private void ZoomCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            e.Handled = true;
            var content = Content as FrameworkElement;
            object target = content != null && !string.IsNullOrEmpty(ZoomTargetElementName) ? content.FindName(ZoomTargetElementName) : null;
            RaiseEvent(new RoutedEventArgs(ZoomEvent, target ?? Content));
        }
    }
}
