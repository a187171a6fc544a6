/*
 * Builds the custom-properties selection dialog for one form of a task. The form is found by its
 * ISN among the task's display forms. Its custom properties are edited, or an empty list bound to
 * the task when it has none, and the form's name goes into the dialog title.
 */
using System;
using TorriMex.Common.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Navigation;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Program.Forms;

namespace TorriMex.Studio.Program.CustomProperties
{
	public class SelectCustomPropertiesDialogBuilder
	{
		private Task task;
		private int formIsn;
		private int displayIndex;
		private IntPtr ownerWindowHandle;

		public SelectCustomPropertiesDialogBuilder( int displayIndex, Task task, int formIsn, IntPtr ownerWindowHandle)
		{
			this.task = task;
			this.formIsn = formIsn;
			this.displayIndex = displayIndex;
			this.ownerWindowHandle = ownerWindowHandle;
		}

		public ISelectionDialog Build()
		{
			FormData formData = (FormData) task.DisplayForms.DataElementCollection.GetObjectByIsn(formIsn);
			CustomPropertiesList customProperties = (CustomPropertiesList) formData.PropList.CustomProperties;
			if (customProperties == null)
				customProperties = new CustomPropertiesList(task);

			return new CustomPropertiesListDialog(new CustomPropertiesListDialogData(customProperties, task, formData.Name));
		}
	}
}
