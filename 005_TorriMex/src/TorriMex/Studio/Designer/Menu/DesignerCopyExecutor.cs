/*
 * ICommand that copies the designer selection to the clipboard. CanExecute is true when at least
 * one selected item is not a table column, form, frame or frame set. Execute gathers the Isns of
 * selected components on the current editable form plus all their nested children, and asks the
 * form's control memory to copy them. On success the returned pointer goes on the clipboard under
 * a fixed prefix joined with the surface's form type identifier, so the key differs per form type.
 * On failure the localized error text is shown, and the copied flag keeps the outcome.
 */
using System.Linq;
using TorriMex.Studio.FormDesignerControls;
using System.Collections.Generic;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Utils;
using com.torrimex.util;
using System;
using System.Windows;
using System.Windows.Input;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;

namespace TorriMex.Studio.Designer.Menu {
	internal class DesignerCopyExecutor : ICommand {
		protected HostSurface hostSurface;
		/// <summary>
		/// Whether the last Execute put the controls on the clipboard.
		/// </summary>
		protected bool copied;

		public DesignerCopyExecutor(HostSurface hostSurface) {
			this.hostSurface = hostSurface;
		}

		/// <summary>
		/// An empty selection returns false.
		/// </summary>
		public bool CanExecute(object parameter) {
			foreach (var item in hostSurface.GetSelectedItems()) {
				if (!(item is DesignerTableColumn || item is DesignerForm || item is DesignerFrame || item is DesignerFrameSet)) {
					return true;
				}
			}
			return false;
		}

		public event EventHandler CanExecuteChanged;

		private void OnCanExecuteChanged(object sender, EventArgs e) {
			if (CanExecuteChanged != null) {
				CanExecuteChanged(sender, e);
			}
		}

		public virtual void Execute(object parameter) {
			// Cast throws if any selected item is not an IDesignerComponent.
			var source = hostSurface.GetSelectedItems().Cast<IDesignerComponent>().ToList();
			// A set keeps each Isn once, since a selected child is also reached through its
			// selected parent.
			HashSet<int> list = new HashSet<int>();
			// Selected items whose parent form is not the current editable form are skipped.
			foreach (var item in source.Where(x => x.DesignerComponentPeer.GetParentForm() == hostSurface.CurrentEditableForm)) {
				GetControlIsns(list, item);
			}
			IntPtr ptr;
			var retVal = hostSurface.CurrentEditableForm.DesignerComponentPeer.ParentForm.ControlsDataMEM.CopyControls(list.ToArray(), out ptr);
			copied = retVal == StudioDllWrapper.MESSAGE_CODE.MSG_NOERR;

			if (retVal == StudioDllWrapper.MESSAGE_CODE.MSG_NOERR) {
				string formTypeIdentifier = hostSurface.FormTypeIdentifier();
				System.Windows.Clipboard.SetData("MAGIC_CONTROLS_DATA" + formTypeIdentifier, ptr);
			} else {
				LocalizationEnumConverter enumConverter = new LocalizationEnumConverter(typeof(StudioDllWrapper.MESSAGE_CODE));
				Utils.MgMessageBox.ErrorBox(enumConverter.ConvertToString(retVal));
			}
		}

		private void GetControlIsns(HashSet<int> list, IDesignerComponent component) {
			// A form's own Isn is left out, but its children are still walked recursively.
			if (!(component is DesignerForm)) {
				list.Add(component.DesignerComponentPeer.ControlData.Isn);
			}
			if (component.DesignerComponentPeer is DesignerContainerPeer) {
				foreach (var item in ((DesignerContainerPeer)component.DesignerComponentPeer).Children) {
					var child = (IDesignerComponent)item;
					GetControlIsns(list, child);
				}
			}
		}
	}
}
