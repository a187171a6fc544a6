/*
 * Opens a selection dialog from SelectionDialogFactory for the zoomed control and decides whether
 * the chosen item should be written back.
 */
using TorriMex.Common.Controls;
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace TorriMex.Studio.Forms.ZoomStrategy
{
    /// <summary>
    /// Zoom (selection dialog) button implementation for binding tabs in windows editor
    /// </summary>
    class GeneralZoomStrategy : ZoomStrategyBase
    {
        protected override void CreateDialog(FrameworkElement zoomedControl, object currentValue, ZoomType zoomType, object extraData, Predicate<object> filter)
        {
            dialogObject = SelectionDialogFactory.CreateDialog(currentValue, zoomType, extraData, filter);
        }

        protected override bool? ShowDialog()
        {
            ISelectionDialog dialog = dialogObject as ISelectionDialog;
            // A dialog object that is not an ISelectionDialog counts as cancelled, so nothing is
            // set.
            return (dialog != null ? dialog.ShowDialog() : false);
        }

        protected override object GetSelectedItem()
        {
            return ((ISelectionDialog)dialogObject).SelectedItem;
        }

        protected override bool ShouldSetValue(object currentValue, object selectedItem, FrameworkElement zoomedControl, ZoomType zoomType)
        {
            // A value is written for editable picklists, for any changed item, or when the control
            // has a validation error, even if the item is unchanged.
            return SelectionDialogFactory.IsEditablePicklist(zoomType) ||
                this.IsSelectedItemChanged(currentValue, selectedItem) ||
                System.Windows.Controls.Validation.GetHasError(zoomedControl);
        }

        /// <summary>
        /// Two nulls are equal and a single null is a change. When either side is an enum, both are
        /// unboxed as int, so an enum member with value 2 and the int 2 count as unchanged.
        /// </summary>
        private bool IsSelectedItemChanged(object oldValue, object newValue)
        {
            if (oldValue == null && newValue == null)
            {
                return false;
            }

            if (oldValue == null || newValue == null)
            {
                return true;
            }
            else if (oldValue.GetType().IsEnum || newValue.GetType().IsEnum)
            {
                // Handle the case where newValue might be an Int and oldValue is an enum.
                return !((int)oldValue).Equals((int)newValue);
            }
            return !oldValue.Equals(newValue);
        }

    }
}
