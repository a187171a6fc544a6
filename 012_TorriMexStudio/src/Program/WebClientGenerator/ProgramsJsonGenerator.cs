/*
 * Turns web-client forms into JSON view files and a list of web modules. Each Build overload
 * collects ControlInfoForJson views, runs ValidateForms checks over them and writes them under the
 * metadata directory. The views come from whole programs, chosen task and form pairs, one form or
 * one designer component. SerializeViews groups the files it writes by module name into Modules.
 * The views list and module table belong to the instance and are never cleared, so a later Build
 * on the same instance validates and writes the earlier views too.
 */
using TorriMex.Studio.Forms;
using TorriMex.Studio.Forms.Dialog.Web.WebCommonUtils;
using TorriMex.Studio.Navigation;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Repositories.Programs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Script.Serialization;

namespace TorriMex.Studio.Program.WebClientGenerator
{
    public class ProgramsJsonGenerator
    {
        /// <summary>
        /// Program ISNs. The task and form overload of Build uses only the first entry.
        /// </summary>
        private List<int> programs;
        private ValidateForms validationOfForms;
        private const string SINGLE_CONTROL_FILE_NAME = "control";
        /// <summary>
        /// Keyed by module name, so every file of one module ends up in a single WebModuleItem.
        /// </summary>
        private Dictionary<string, PrepareAngularConfigFile.WebModuleItem> webModulesTable =
            new Dictionary<string, PrepareAngularConfigFile.WebModuleItem>();
        /// <summary>
        /// Empty until SerializeViews or the component Build fills it.
        /// </summary>
        public List<PrepareAngularConfigFile.WebModuleItem> Modules
        {
            get
            {
                return modules;
            }
        }
        private List<PrepareAngularConfigFile.WebModuleItem> modules;
        private List<ControlInfoForJson> views;
        public ProgramsJsonGenerator(List<int> programs, ValidateForms validationOfForms)
        {
            this.programs = programs;
            this.validationOfForms = validationOfForms;
            this.views = new List<ControlInfoForJson>();
            modules = new List<PrepareAngularConfigFile.WebModuleItem>();
        }

        
        /// <summary>
        /// Returns whether anything was written, either view files or the program list, rather than
        /// whether validation passed.
        /// </summary>
        public bool Build()
        {
            bool eResult = false;
            bool eIsWrittenToFile = false;
            
            ProgramsListJsonGenerator programListGenerator = new ProgramsListJsonGenerator(validationOfForms.GetMetaDataDirectory());
            try
            {
                foreach (var program in programs)
                {

                    // The current task path is captured before the program is loaded and put back
                    // after the program is removed, at the end of each pass.
                    var taskPath = new TaskPath(ProjectManager.Instance.TaskPath);
                    var prog = ProjectManager.Instance.MainComponent.ProgramsFactory.GetProgram(program);

                    prog.LoadProgramToTASKINFOPTRAndCache();
                    prog.InitTaskHeaderTree(false);
                    // A static counter that goes up once for each program whose root task does not
                    // open a window. It is not reset here, so repeated calls keep adding to it.
                    if (!prog.RootTask.TskrData.OpenTaskWindow.TrueFalse)
                    {
                        WebCommonUtil.SelectedOpenTitleNoProgramCount++;
                    }
                    var thisProgramForms = prog.GetWebClientForms(this.validationOfForms);
                    views.AddRange(thisProgramForms.Select(formData => new ControlInfoForJson(formData)));
                    // Assigned on every pass, so after the loop it holds the value returned for
                    // the last program.
                    this.validationOfForms.ProgramList = programListGenerator.createProgramList(
                        prog.TaskHeadersTree.Find(prog.RootTask.path), prog.RootTask.GetWebClientForms());
                    // The program is unloaded and removed only after its forms have been turned
                    // into views, so the views do not depend on it staying loaded.
                    prog.UnLoadProgramFromTASKINFOPTRAndCatch();

                    var pm = ProjectManager.Instance.MainComponent;
                    pm.CheckAndRemoveProgram(program, false, false);
                    ProjectManager.Instance.TaskPath = taskPath;
                }

                // The checks run in a fixed order: form names, unique names, duplicate form and
                // unique names, control names, then path length. The first failure leaves eResult
                // false and skips the rest.
                eResult = validationOfForms.VerifyFormNames(views);
                if (eResult == true)
                {
                    eResult = validationOfForms.VerifyFormUniqueName(views);
                }
                if (eResult == true)
                {
                    eResult = validationOfForms.VerifyDuplicateFormAndUniqueNames(views);
                }
                if (eResult == true)
                {

                    eResult = validationOfForms.VerifyControlNames(views);
                }

                if (eResult == true)
                {
                    eResult = validationOfForms.VerifyPathLength(views);
                }
                // This check runs whatever the earlier results were.
                validationOfForms.VerifyOpenTaskWindowPrograms();

                // Besides gating this write, ShouldSerializeMetadata makes SerializeViews
                // overwrite view files that already exist.
                validationOfForms.ShouldSerializeMetadata = eResult;
                eIsWrittenToFile = validationOfForms.ContinueSerializeMetadata();

                if (eIsWrittenToFile == true)
                {
                    SerializeViews(validationOfForms.GetMetaDataDirectory());
                }

                // The program list is written independently of the views, and writing it alone is
                // enough for a true result.
                if (validationOfForms.SerializeProgramList())
                {
                    programListGenerator.SerializeProgramList();
                    eIsWrittenToFile = true;

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return eIsWrittenToFile;
        }

        /// <summary>
        /// Pairs taskIsns[i] with formIsns[i]. The loop length comes from formIsns, so taskIsns
        /// must be at least as long. Unlike the program-wide Build, this overload skips the unique
        /// and duplicate name checks and writes without asking ContinueSerializeMetadata.
        /// </summary>
        public bool Build(int[] taskIsns, int[] formIsns)
        {
            var prog = ProjectManager.Instance.MainComponent.ProgramsFactory.GetProgram(programs[0]);
            for(int i = 0; i < formIsns.Length; i++)
            {
                var taskHeader = prog.GetTaskHeaderByTaskIsn(taskIsns[i]);
                if (taskHeader.Task == null)
                {
                    // Loads the task and its ancestors. Task is then read from the same header,
                    // which relies on the load filling it.
                    this.LoadTaskChain(taskIsns[i], programs[0], prog);
                }
                // First throws InvalidOperationException when the task has no display form with
                // this ISN.
                var formData = (FormData)taskHeader.Task.DisplayForms.Items.First(f => f.Isn == formIsns[i]);
                this.views.Add(new ControlInfoForJson(formData));
            }
            var areFormNamesUnique = this.validationOfForms.VerifyFormNames(this.views);
            if (!areFormNamesUnique)
            {
                return false;
            }

            bool areControlNamesValid = this.validationOfForms.VerifyControlNames(this.views);
            if (!areControlNamesValid)
            {
                return false;
            }

            bool isPathLengthValid = this.validationOfForms.VerifyPathLength(this.views);
            if (!isPathLengthValid)
            {
                return false;
            }

            // Existing view files are kept unless ShouldSerializeMetadata is set; only missing
            // ones are written.
            SerializeViews(this.validationOfForms.GetMetaDataDirectory());
            return true;
        }
        /// <summary>
        /// The first file of a module creates its entry and decides that entry's load-on-demand
        /// flag. Later files of the same module are only appended to form_files.
        /// </summary>
        private void addItemToWebModulesTable(ControlInfoForJson item, string file)
        {
            string moduleName = item.GetModuleName();
            PrepareAngularConfigFile.WebModuleItem moduleItem = null;
            if (!webModulesTable.TryGetValue(moduleName, out moduleItem))
            {
                moduleItem = new PrepareAngularConfigFile.WebModuleItem(moduleName, file, item.GetModuleIsLoadOnDemand());
                webModulesTable[moduleName] = moduleItem;
            }
            else
            {
                moduleItem.form_files.Add(file);
            }
        }

        /// <summary>
        /// Replaces Modules with every module gathered in the table so far, including those from
        /// earlier calls on this instance.
        /// </summary>
        private void PrepeareWebModulesTable()
        {
            modules = webModulesTable.Values.ToList();
        }

        /// <summary>
        /// Sets file to component_path followed by id and returns it with the module name and a
        /// backslash in front when the module name is not empty. For example, component_path "a/",
        /// id "b" and module "M" give file "a/b" and path "M\a/b". The props values must be
        /// strings, or the casts throw.
        /// </summary>
        public static string getCreateFileInPath(ControlInfoForJson item, ref string file)
        {
            string moduleName = item.GetModuleName();
            file = ((string)item.props["component_path"] + (string)item.props["id"]);

            string filePath = file;

            if (moduleName != "")
            {
                    filePath = moduleName + "\\" + file;
            }
            return filePath;
}

        /// <summary>
        /// Serializes every accumulated view. Only views actually written are added to the module
        /// table, so Modules lists just the files produced.
        /// </summary>
        private void SerializeViews(string inputDir)
        {
            var sr = new System.Web.Script.Serialization.JavaScriptSerializer();
            

            foreach (var view in views)
            {
                string jsontext = sr.Serialize(view);
                string file = String.Empty;   
                string filePath = getCreateFileInPath(view, ref file);

                if (!System.IO.File.Exists(WriteJsonToFile.GetFullFileName(inputDir, filePath)) || this.validationOfForms.ShouldSerializeMetadata)
                {
                    WriteJsonToFile.WriteJsonFile(jsontext, inputDir, filePath);
                    addItemToWebModulesTable(view, file);
                }   
            }

            PrepeareWebModulesTable();
        }
        /// <summary>
        /// Adds one form and applies the same three checks as the task and form overload before
        /// writing.
        /// </summary>
        public bool Build(FormData formData)
        {
            this.views.Add(new ControlInfoForJson(formData));

            var areFormNamesUnique = this.validationOfForms.VerifyFormNames(this.views);
            if (!areFormNamesUnique)
            {
                return false;
            }

            bool areControlNamesValid = this.validationOfForms.VerifyControlNames(this.views);
            if (!areControlNamesValid)
            {
                return false;
            }

            bool isPathLengthValid = this.validationOfForms.VerifyPathLength(this.views);
            if (!isPathLengthValid)
            {
                return false;
            }
            
            SerializeViews(this.validationOfForms.GetMetaDataDirectory());
            return true;
        }

        /// <summary>
        /// Only control names are checked. The file written is views[0], which is this control only
        /// when the instance had no earlier views.
        /// </summary>
        public bool Build(IDesignerComponentData component, bool includeChildren)
        {
            var control = new ControlInfoForJson(component, includeChildren);
            views.Add(control);

            bool eResult = validationOfForms.VerifyControlNames(views);
            if (!eResult)
            {
                return false;
            }


            JavaScriptSerializer serializer = new JavaScriptSerializer();
            // Always uses the fixed name "control", so each call overwrites the previous file;
            // CleanOutputFile deletes it.
            WriteJsonToFile.WriteJsonFile(serializer.Serialize(views[0]), validationOfForms.GetMetaDataDirectory(), SINGLE_CONTROL_FILE_NAME);

            // Modules becomes a single entry in the default module "" that is not loaded on
            // demand.
            this.modules = new List<PrepareAngularConfigFile.WebModuleItem>
            {
                new PrepareAngularConfigFile.WebModuleItem("", SINGLE_CONTROL_FILE_NAME, false)
            };

            return true;
        }

        /// <summary>
        /// Builds the path from the program's root down to the task, then walks its prefixes and
        /// loads each task not yet loaded. Parents are therefore loaded before their children. The
        /// item argument is the program ISN placed in each TaskId.
        /// </summary>
        private void LoadTaskChain(int taskIsn, int item, Program program)
        {
            CreateTaskPathByIsn createTaskPath = new CreateTaskPathByIsn(taskIsn);
            TaskPath taskPath = createTaskPath.CreateTaskPath(program);
            TaskPath tempTaskPath = new TaskPath();
            for(int i = 0; i < taskPath.Count; i++)
            {
                tempTaskPath.Add(taskPath[i]);
                if (tempTaskPath.Last.Task == null)
                {
                    TaskId taskId = new TaskId(item, tempTaskPath.Last.TaskIsn, 0);
                    program.TaskFactory.CreateAndLoadTask(taskId, tempTaskPath);
                }
            }
        }

        /// <summary>
        /// File.Delete does nothing for a missing file but throws DirectoryNotFoundException when
        /// the directory is missing.
        /// </summary>
        public void CleanOutputFile(string inputDir)
        {
            WriteJsonToFile.DeleteJsonFile(inputDir, SINGLE_CONTROL_FILE_NAME);
        }
    }
}
