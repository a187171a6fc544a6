/*
 * Wraps a borderless dialog window, owned by the main window handle, around a content provider,
 * and reads the selected shape mask from the content's view model.
 */
using System;
using System.Windows;
using TorriMex.Common.Forms;
using TorriMex.Studio.Forms;

namespace TorriMex.Studio.Program.IOForms.Shapes
{
	public class SelectShapeTypesDialog : ISelectionDialog
	{
		public SelectShapeTypesDialog(IDialogContentProvider contentProvider)
		{
			this.contentProvider = contentProvider;
			dialogWindow = new DialogWindow(contentProvider, (IntPtr)TorriMex.Studio.Project.ProjectManager.VsMainWindow, false, WindowStyle.None);
		}

        #region IDialog Members

        public Nullable<bool> ShowDialog()
        {
			return dialogWindow.ShowDialog();
        }

        public object SelectedItem
        {
			get
			{
				// Assumes the provider's content is a ShapeTypesPresenter bound to a
				// ShapeTypesViewModel; the mask is returned boxed as a ushort.
				return (ushort)((ShapeTypesViewModel)((ShapeTypesPresenter)contentProvider.ContentPresenter).DataContext).SelectedShapes;
			}
		}

		#endregion

		#region Private Fields

		private IDialogContentProvider contentProvider;
		private DialogWindow dialogWindow;

		#endregion
	}
}
