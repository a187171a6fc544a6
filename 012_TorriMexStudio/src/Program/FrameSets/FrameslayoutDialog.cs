/*
 * Shows the frames-layout picker in a DialogWindow and reports the chosen layout as its numeric
 * FrameLayoutTypes value. The content provider's presenter must be a FramesLayoutPresenter whose
 * DataContext is a FrameslayoutDialogViewModel, or SelectedItem fails its casts.
 */
using System;
using TorriMex.Studio.Program.FrameSets;
using TorriMex.Studio.Forms;
using TorriMex.Common.Forms;
using com.torrimex.util;
using System.Windows;

namespace TorriMex.Studio.Program.FrameSets
{
	public class FramesLayoutDialog : ISelectionDialog
    {

        private IDialogContentProvider contentProvider;
        private DialogWindow dialogWindow;

        public FramesLayoutDialog(IDialogContentProvider contentProvider)
        {
            this.contentProvider = contentProvider;
            // The window is owned by the studio main window handle.
            this.dialogWindow = new DialogWindow(contentProvider, new IntPtr(Project.ProjectManager.VsMainWindow));
        }

        #region ISelectionDialog Implementation

        public bool? ShowDialog()
        {
            return this.dialogWindow.ShowDialog();
        }

        public object SelectedItem
        {
            get
            {
                Object framesLayoutType = ((FrameslayoutDialogViewModel)((FramesLayoutPresenter)this.contentProvider.ContentPresenter).DataContext).SelectedLayout;
                if (framesLayoutType != null)
                {
                    // The selected name is parsed back to the enum and narrowed to ushort, the
                    // numeric form the property stores.
                    ushort selection = (ushort)(FrameLayoutTypes)Enum.Parse(typeof(FrameLayoutTypes), framesLayoutType.ToString());
                    return selection;
                }

                // Without a selection, a boxed zero ushort is returned.
                return (ushort)0;
            }
        }
        #endregion
    }
}
