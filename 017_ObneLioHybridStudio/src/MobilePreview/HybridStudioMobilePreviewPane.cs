/*
 * Supplies the mobile preview with the task and form last shown in the IDE, found from ISNs the
 * connector records. GetTask looks up the last program by ISN in the programs repository, then the
 * sub-task by ISN across that whole program. GetFormData takes that task's display form with the
 * form-designer ISN. Each returns null when a needed ISN is not positive.
 */
using System;
using System.Runtime.InteropServices;

using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Repositories.Programs;

using ObneLio.HybridStudio.Bridge;

using Microsoft.VisualStudio.Shell;

using Studio.VSIntegration.Designer.MobilePreview;

namespace ObneLio.HybridStudio.MobilePreview
{
	[Guid("7F7A3585-4B88-4465-98CF-37193866B349")]
    class HybridStudioMobilePreviewPane : MobilePreviewPane	
	{
		public HybridStudioMobilePreviewPane()
		{
		}

		protected override TorriMex.Studio.Program.Task GetTask()
		{
            Task task = null;
            if (HybridStudioConnector.LastProgramIsnInVS > 0 && HybridStudioConnector.LastSubTaskIsnInVS > 0)
            {
                task = ((TaskHeader)ProjectManager.Instance.MainComponent.ProgramsRepository
                    .GetByIsn(HybridStudioConnector.LastProgramIsnInVS)).Task.GetTaskHeaderByTaskIsnInAllProgram(HybridStudioConnector.LastSubTaskIsnInVS).Task;
            }
            return task;

		}

		protected override FormData GetFormData()
		{
            FormData form = null;
            Task task = GetTask();
            if (task != null && HybridStudioConnector.InitFormIsnInFormDesigner > 0)
                form = (FormData)task.DisplayForms.GetByIsn(HybridStudioConnector.InitFormIsnInFormDesigner);

			return form;
		}
	}
}
