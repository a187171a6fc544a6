/*
 * Keeps a Selector's keyboard focus and selection tied together through its SelectorProxy. When
 * items are added to the selection, the current item is scrolled into view and its container
 * focused. A mouse press on an item that is not the selected one makes that item current and
 * selects it. That raises SelectionChanged, which then moves focus there.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using TorriMex.Common.Controls.Proxies;
using TorriMex.Common.Utils;
using log4net;

namespace TorriMex.Common.Controls.Extensibility
{
    /// <summary>
    /// Keeps the keyboard focus on the container of the selected item and moves the selection to clicked items.
    /// </summary>
    public class SelectionAndFocusCorrelationExtender : ElementExtenderBase<Selector>
    {
        static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private SelectorProxy TargetControlProxy
        {
            get { return (SelectorProxy)TargetElementProxy; }
        }

        protected override void Setup()
        {
            TargetElement.SelectionChanged += TargetElement_SelectionChanged;
            TargetElement.PreviewMouseDown += TargetElement_PreviewMouseDown;
        }

        protected override void Cleanup()
        {
            TargetElement.SelectionChanged -= TargetElement_SelectionChanged;
            TargetElement.PreviewMouseDown -= TargetElement_PreviewMouseDown;
        }

        private void TargetElement_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            log.DebugFormat("Selection changed: {0}, added {1}, removed {2}", sender, e.AddedItems.Count, e.RemovedItems.Count);
            // Changes that only remove items leave focus where it is.
            if (e.AddedItems.Count > 0)
            {
                // The current item of the Items view is used, not the added items of the event.
                object currentItem = TargetElement.Items.CurrentItem;
                TargetControlProxy.ScrollIntoView(currentItem);
                // Focusing is queued at Loaded priority because the container of a freshly
                // scrolled item may not exist until layout has run; if it still does not, nothing
                // is focused.
                TargetControlProxy.BeginInvoke(DispatcherPriority.Loaded, new Action<object>(x =>
                {
                    FrameworkElement container = TargetControlProxy.ContainerFromItem(currentItem);
                    if (container != null)
                    {
                        container.Focus();
                    }
                }));
            }
        }

        private void TargetElement_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            LoggingExtensions.DebugLogMethod(log, new object[] { sender, e.OriginalSource });
            // A source that is not a FrameworkElement is passed as null; presses outside any item
            // container do nothing.
            FrameworkElement clickedContainer = TargetControlProxy.ContainerFromElement(e.OriginalSource as FrameworkElement);
            if (clickedContainer != null)
            {
                log.DebugFormat("Clicked container: {0}", clickedContainer);
                FrameworkElement selectedContainer = TargetControlProxy.SelectedItemContainer();
                if (clickedContainer == selectedContainer)
                {
                    log.Debug("The clicked container is already selected.");
                    return;
                }

                log.Debug("Moving selection to clicked item.");
                object clickedItem = TargetControlProxy.ItemFromContainer(clickedContainer);
                TargetElement.Items.MoveCurrentTo(clickedItem);
                // The selection is taken from the new current position so selection and current
                // item agree; the event is not marked handled, so the press still reaches the
                // control.
                TargetElement.SelectedIndex = TargetElement.Items.CurrentPosition;
            }
        }
    }
}
