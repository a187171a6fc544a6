/*
 * Lets the user pick or create an expression of a Task in a quick-expression popup placed under
 * the zoomed control. The Task arrives as extraData and is kept so the dialog's result, an
 * expression Isn, can be mapped to a display index. If the dialog reports the new expression as
 * invalid, the general selection dialog opens instead.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using TorriMex.Common.Controls;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Expressions.QuickExpression;
using TorriMex.Studio.Project;

namespace TorriMex.Studio.Forms.ZoomStrategy
{
    public class QuickExressionZoomStrategy : ZoomStrategyBase
    {
        private Task task;

        /// <summary>
        /// Static and not set in this class; CreateDialog dereferences it, so it must be assigned
        /// beforehand.
        /// </summary>
        public static IQuickExpressionDialogBuilder QuickExpressionDialogBuilder { get; set; }

        protected override void CreateDialog(FrameworkElement zoomedControl, object currentValue, ZoomType zoomType, object extraData, Predicate<object> filter)
        {
            task = (Task)extraData;

            IntPtr hWndParent;
            // The owning WPF window's handle parents the popup; without one, the main window
            // handle from ProjectManager is used.
            Window parentWindow = TorriMex.Common.Controls.UIUtils.GetAncestor<Window>(zoomedControl, x => x != null);

            if (parentWindow != null)
            {
                WindowInteropHelper helper = new WindowInteropHelper(parentWindow);
                hWndParent = helper.Handle;
            }
            else
            {
                hWndParent = (IntPtr)ProjectManager.VsMainWindow;
            }
            dialogObject = QuickExpressionDialogBuilder.Build(hWndParent, task, CalculatePopupCoordinates(zoomedControl));
        }

        protected override bool? ShowDialog()
        {
            ((IQuickExpressionDialog)dialogObject).ShowQuickExpressionDialog();
            // A zero Isn means no expression was chosen, and it is reported as a cancelled dialog.
            return ((IQuickExpressionDialog)dialogObject).NewExpressionIsn != 0;
        }

        protected override object GetSelectedItem()
        {
            return task.ExpressionsCollection.Isn2DisplayIdx(((IQuickExpressionDialog)dialogObject).NewExpressionIsn);
        }

        protected override bool ShouldSetValue(object currentValue, object selectedItem, FrameworkElement zoomedControl, ZoomType zoomType)
        {
            // Any completed dialog writes its result, even when it equals the current value.
            return true;
        }

        protected override void AfterCompletion(FrameworkElement zoomedControl, ZoomType zoomType, object extraData, Predicate<object> filter)
        {
            if (!((IQuickExpressionDialog)dialogObject).IsNewExpressionValid)
            {
                new GeneralZoomStrategy().Execute(zoomedControl, zoomType, extraData, filter);
            }
        }

        private Rectangle CalculatePopupCoordinates(FrameworkElement sender)
        {
            Rectangle Coordinates = new Rectangle();
            // Bottom-left corner of the control in screen coordinates. A control at screen (200,
            // 50) with ActualHeight 20 gives X 200 and Y 70, and the popup is a fixed 300 by 100.
            System.Windows.Point temp = sender.PointToScreen(new System.Windows.Point(0, sender.ActualHeight));
            Coordinates.Y = (int)temp.Y;
            Coordinates.X = (int)temp.X;

            Coordinates.Height = 100;
            Coordinates.Width = 300;

            return Coordinates;
        }
    }
}
