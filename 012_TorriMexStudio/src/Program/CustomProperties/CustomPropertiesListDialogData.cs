/*
 * Carries what the custom-properties dialog needs: the owning task, a name for the title, and a
 * manager built over a clone of the passed list, so edits leave the caller's list as it was until
 * the result is taken.
 */
using TorriMex.Studio.Project;
using TorriMex.Studio.Program.Forms;

namespace TorriMex.Studio.Program.CustomProperties
{

	public class CustomPropertiesListDialogData
	{
		public CustomPropertiesListManager CustomPropertiesList
		{
			get;
			private set;
		}
		public Task CurrentTask
		{
			get;
			set;
		}

		public string ObjectName
		{
			get;
			set;
		}

		public CustomPropertiesListDialogData(CustomPropertiesList sendCustomPropertiesList, Task currentTask, string objectName)
		{
			this.CustomPropertiesList = new CustomPropertiesListManager((CustomPropertiesList) sendCustomPropertiesList.Clone());
			this.CurrentTask = currentTask;
			this.ObjectName = objectName;
		}
	}
}
