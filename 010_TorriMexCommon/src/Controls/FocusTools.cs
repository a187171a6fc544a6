/*
 * Lets an element hand its incoming keyboard focus to an IFocusSnapper. Attaching a snapper
 * subscribes the element to PreviewGotKeyboardFocus. The handler then calls the snapper with that
 * element and marks the event handled, which cancels the original focus change. One static flag,
 * shared by all elements, makes the handler ignore focus events raised while a snapper is already
 * running.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using log4net;
using TorriMex.Common.Utils;

namespace TorriMex.Common.Controls
{
  public class FocusTools
  {
    public interface IFocusSnapper
    {
      bool MoveFocusTo(FrameworkElement focusTarget);
    }

    private static log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private static TorriMex.Common.Utils.AutoResetFlag ignoreFocusEvents;

    static FocusTools()
    {
      ignoreFocusEvents = new TorriMex.Common.Utils.AutoResetFlag();
    }

    public static readonly DependencyProperty FocusSnapperProperty =
                                     DependencyProperty.RegisterAttached("FocusSnapper",
                                                                         typeof(IFocusSnapper),
                                                                         typeof(FocusTools),
                                                                         new UIPropertyMetadata(null, OnFocusSnapperChanged));


    public static IFocusSnapper GetFocusSnapper(DependencyObject obj)
    {
      return (IFocusSnapper)obj.GetValue(FocusSnapperProperty);
    }

    public static void SetFocusSnapper(DependencyObject obj, IFocusSnapper value)
    {
      obj.SetValue(FocusSnapperProperty, value);
    }

    private static void OnFocusSnapperChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
    {
      ((FrameworkElement)obj).PreviewGotKeyboardFocus -= element_PreviewGotKeyboardFocus;
      // The handler is always removed first, so replacing a snapper never leaves two
      // subscriptions, and clearing it to null leaves none.
      if (args.NewValue != null)
      {
        ((FrameworkElement)obj).PreviewGotKeyboardFocus += element_PreviewGotKeyboardFocus;
      }
    }

    private static void element_PreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
    {
      if (ignoreFocusEvents.IsSet)
      {
        // This prevents firing the event inside PreviewGotKeyboardFocus, thus also handling locked controls
        return;
      }

      using (ignoreFocusEvents.Set())
      {
        log.DebugLogMethod(sender, e.NewFocus);

        var element = sender as FrameworkElement;

        var snapper = GetFocusSnapper(element);
        // The snapper receives the element carrying the property, not e.NewFocus, because the
        // tunnelling preview event also fires when a descendant is about to get focus.
        snapper.MoveFocusTo((FrameworkElement)sender);
        e.Handled = true;
      }
    }
  }
}
