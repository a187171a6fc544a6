/*
 * Builds a form's ancestor list when the connector's FormReportNumber is zero. It finds the
 * program, subtask and initial form from the ISNs the connector last recorded. It asks the task
 * for that form's ancestors and adds each one as its task's full path index plus the form name.
 */
namespace ObneLio.HybridStudio
{
    using TorriMex.Studio;
    using TorriMex.Studio.Program.Forms;
    using TorriMex.Studio.Project;
    using TorriMex.Studio.Repositories.Programs;

    using HybridStudio.Bridge;

    public class HybridStudioAncestorFormManager : AncestorFormManager
    {
        public HybridStudioAncestorFormManager()
        {
        }

        public override string[] GetAncestorFormList()
        {
            // The array returned by the base call is discarded; the result comes from the
            // inherited ancestorForms list.
            base.GetAncestorFormList();

            // When FormReportNumber is nonzero, no lookup runs and the list is returned as the
            // base call left it.
            if (HybridStudioConnector.FormReportNumber == 0)
            {
                TorriMex.Studio.Program.Task task = null;
                FormData initFormData = null;

                // Both ISNs must be positive; otherwise nothing is looked up and nothing is added.
                if (HybridStudioConnector.LastProgramIsnInVS > 0 && HybridStudioConnector.LastSubTaskIsnInVS > 0)
                {
                    TaskHeader programHeader = (TaskHeader)((ComponentBase)ProjectManager.Instance.MainComponent).ProgramsRepository.GetByIsn(
                        HybridStudioConnector.LastProgramIsnInVS);
                    task = programHeader.Task.GetTaskHeaderByTaskIsnInAllProgram(
                        HybridStudioConnector.LastSubTaskIsnInVS).Task;

                    if (task != null && HybridStudioConnector.InitFormIsnInFormDesigner > 0)
                    {
                        initFormData = (FormData)task.DisplayForms.GetByIsn(HybridStudioConnector.InitFormIsnInFormDesigner);
                    }
                }

                // initFormData is set only after a task was found, so task is non-null here.
                if (initFormData != null)
                {
                    ancestorFormsList = task.GetAncestorFormsList(initFormData);

                    foreach (FormData formData in ancestorFormsList)
                    {
                        // Example: full path index "1.2" and form name "Main" give "1.2 Main".
                        ancestorForms.Add(formData.Task.FullPathIdx + " " + formData.Name);
                    }
                }
            }

            return ancestorForms.ToArray();
        }
    }
}
