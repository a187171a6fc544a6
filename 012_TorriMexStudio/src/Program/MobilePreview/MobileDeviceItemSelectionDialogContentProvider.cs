/*
 * Content provider for the mobile device picker dialog that passes its presenter to the base class
 * and fixes the preferred size at 400 by 300.
 */
using System;
using System.Windows;
using TorriMex.Studio.Forms;

namespace TorriMex.Studio.Program.MobilePreview
{
    class MobileDeviceItemSelectionDialogContentProvider : SelectionDialogContentProvider
    {
        public MobileDeviceItemSelectionDialogContentProvider(INotifyNewSelection selectionContentPresenter)
            : base(selectionContentPresenter)
        {
        }
        public override Size PreferredSize
        {
            get
            {
                return new Size(400, 300);
            }
            // PreferredSize is fixed, so callers must not assign it.
            set
            {
                throw new NotImplementedException();
            }
        }
    }

}
