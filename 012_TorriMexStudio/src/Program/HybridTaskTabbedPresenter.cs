/*
 * Tabbed presenter bound to one program and subtask by their Isn values; tab headers are hidden
 * unless the environment is a full task editor.
 */
using System.Windows;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Utils;
using System.Windows.Controls;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.Environment;

namespace TorriMex.Studio.Program
{
	public class HybridTaskTabbedPresenter : TaskTabbedPresenter
	{
		int programIsn;
		int subtaskIsn;

		public HybridTaskTabbedPresenter(int prgIsn, int tskIsn)
			: base()
		{
			programIsn = prgIsn;
			subtaskIsn = tskIsn;

			// don't display tabs headers for single form creation
			if (!StudioEnvironment.EnvironmentItem.IsFullTaskEditor)
			{
				ShowTabHeaders = false;
			}
		}
		
		/// <summary>
		/// Base loading runs only when the current task matches both Isn values; otherwise the load
		/// event is ignored.
		/// </summary>
		public override void TaskTabbedPresenter_Loaded(object sender, RoutedEventArgs e)
		{
			var currentTask = ProjectManager.Instance.MainComponent.CurrentTask;

			if (currentTask.TaskHeader.Isn == programIsn && currentTask.TaskHeader.TaskIsn == subtaskIsn)
				base.TaskTabbedPresenter_Loaded(sender, e);
		}
	}
}
