/*
 * Builds and maintains ProgramsList, a JSON file listing a project's web-client programs with
 * their forms and nested tasks. createProgramList walks a program's task tree through Build,
 * turning each web-client task into a ProgramInformation whose form ids are paths made of module,
 * program and task names. SerializeProgramList then merges the collected entries into the existing
 * file by program isn. ReadProgramFromProgramListJsonFile and RemoveProgramFromProgramListJsonFile
 * look up or drop an entry in that file. The file location comes from inputDir, which only the
 * string constructor sets.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Repositories;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Project;

namespace TorriMex.Studio.Program.WebClientGenerator
{
    /// <summary>
    /// Describes one form of a program as written to ProgramsList; formId is the path-like id built
    /// in Build.
    /// </summary>
    public class FormInformation
    {
        public string formName;
        public string formId;
        public int formIsn;
        public bool containsTableControl;
        public bool containsTabControl;
        public bool overlay;

        public FormInformation()
        {
        }

        public FormInformation(string formName, string formId, int formIsn, bool containsTableControl, bool containsTabControl, bool overlay)
        {
            this.formName = formName;
            this.formId = formId;
            this.formIsn = formIsn;
            this.containsTableControl = containsTableControl;
            this.containsTabControl = containsTabControl;
            this.overlay = overlay;
        }
    }

    /// <summary>
    /// One program or task entry of ProgramsList; tasks holds the nested web-client tasks in the
    /// same shape.
    /// </summary>
    public class ProgramInformation
    {
        public static string LOAD_ON_DEMAND = "LoadOnDemandModule";
        public static string EAGER_MODULE = "EagerModule";
        public static string DIRECTORY = "Directory";
        /// <summary>
        /// isDuplicate holds this value when a form id clash was found, and null otherwise.
        /// </summary>
        public static string IS_DUPLICATE = "YES";

        public string isDuplicate { get; set; }
        public string programName { get; set; }
        public int isnPrg { get; set; }
        public string container { get; set; }
        public List<FormInformation> forms { get; set; }
        public List<ProgramInformation> tasks { get; set; }

        public ProgramInformation()
        {
        }

        public ProgramInformation(string programName, int isnPrg, List<FormInformation> forms, List<ProgramInformation> tasks, string container)
        {
            this.programName = programName;
            this.forms = forms;
            this.tasks = tasks;
            this.isnPrg = isnPrg;
            this.container = container;
            this.isDuplicate = null;
        }
    }

    public class ProgramsListJsonGenerator
    {
        /// <summary>
        /// Entries collected by createProgramList, replaced by the merged file content in
        /// SerializeProgramList.
        /// </summary>
        List<ProgramInformation> programList;
        private string inputDir;

        public ProgramsListJsonGenerator(List<ProgramInformation> programList)
        {
            this.programList = programList;
        }

        public ProgramsListJsonGenerator(string inputDir)
        {
            programList = new List<ProgramInformation>();
            this.inputDir = inputDir;
        }

        public List<ProgramInformation> createProgramList(DataElementNode<TaskHeader> node, List<FormData> forms)
        {
            // fet the repository node which contains the program 
            var folder = node.Data.GetFolder();
            
            // No folder gives no module, a web module folder uses its web module name, and any
            // other folder uses its folder name.
            var moduleName = folder == null ? "" :
                             folder.IsWebModule ? node.Data.GetModuleNameForWebModule() :
                             folder.Name;

            var prefixModuleName = string.IsNullOrEmpty(moduleName) ? "" : moduleName + "/";
            // Example: program Orders in the non-web folder Sales gives the prefix
            // "Sales/Orders/", so a form Main gets the id "Sales/Orders/Main". With no folder the
            // prefix is "Orders/" and Build adds a leading slash, giving "/Orders/Main".
            ProgramInformation progInformation = Build(node, forms, prefixModuleName + node.Data.Name + "/", !string.IsNullOrEmpty(moduleName), folder);
            // A program that is not a web client adds nothing, and the list is returned either
            // way.
            if (progInformation != null)
                programList.Add(progInformation);
            return programList;
        }
             

        private ProgramInformation Build(DataElementNode<TaskHeader> node, List<FormData> forms, string prefixName, bool addedWebModulePrefix, Folder folder)
        {
            
            string programName = node.Data.Name; 
            string container = null;

            // With no folder, the container stays null.
            if (folder != null)
            {
                if (folder.IsWebModule)
                {
                    container = folder.LoadOnDemand ? ProgramInformation.LOAD_ON_DEMAND : ProgramInformation.EAGER_MODULE;
                }
                else
                {
                    container = ProgramInformation.DIRECTORY;
                }
                
            }
            
            var task = ProjectManager.Instance.MainComponent.GetTaskIfExists(node.Data.TaskId);
            // Only web-client tasks produce an entry. For any other task the whole subtree,
            // children included, is dropped.
            if (task.IsTaskWebClient)
            {
                string web = "";
                // The leading slash is added only when no module name was prefixed.
                if (!addedWebModulePrefix)
                {
                    web = "/";
                }
                List<FormInformation> formsForThisProgram = new List<FormInformation>();

                // When ShouldGenerateWebForms is false, the entry is still produced, with an empty
                // form list.
                if (Program.ShouldGenerateWebForms(task))
                {
                    foreach (FormData form in forms)
                    {
                        string webformName = web+ prefixName + form.Name;
                        FormInformation fp = new FormInformation(form.Name, webformName, form.Isn, form.Table != null, form.HasTabControl, form.PropList.WindowType == WindowType.Overlay);
                        formsForThisProgram.Add(fp);
                    }
                }              
                var childProgrmsInfo = new List<ProgramInformation>();
                foreach (var childNode in node.Children)
                {
                    var childTask = ProjectManager.Instance.MainComponent.GetTaskIfExists(childNode.Data.TaskId);
                    // Child tasks that are not already loaded are created and loaded through the
                    // task factory, so their web-client forms can be read.
                    if (childTask == null)
                        childTask = task.Program.TaskFactory.CreateAndLoadTask(childNode.Data.TaskId, new TaskPath(childNode.Path));
                    
                    // Each child keeps the same folder, container and prefix flag, and extends the
                    // prefix with its own name, for example "Sales/Orders/Detail/".
                    var childProgInfo = Build(childNode, childTask.GetWebClientForms(), prefixName + childNode.Data.Name + "/", addedWebModulePrefix, folder);
                    if (childProgInfo != null)
                        childProgrmsInfo.Add(childProgInfo);
                }
                
                return new ProgramInformation(programName, task.Isn, formsForThisProgram, childProgrmsInfo, container);

            }

            return null;
        }

        /// <summary>
        /// Returns the first top-level entry in the file with the given program isn, or null when
        /// the file is missing or nothing matches; nested tasks are not searched. No custom
        /// converter is registered, so the default property mapping is used.
        /// </summary>
        public ProgramInformation ReadProgramFromProgramListJsonFile(int prgIsn)
        {

            ProgramInformation matchFoundPrgInfo = null;
            JavaScriptSerializer js = new JavaScriptSerializer();
            string fullFileName = WriteJsonToFile.GetFullFileName(inputDir, "ProgramsList");
            if (File.Exists(fullFileName))
            {

                string streamJson = File.ReadAllText(fullFileName);
                List<ProgramInformation> list = js.Deserialize<List<ProgramInformation>>(streamJson);
                foreach (var progInfo in list)
                {
                    if (progInfo.isnPrg == prgIsn)
                    {
                        matchFoundPrgInfo = progInfo;
                        break;
                    }
                }

            }//end of if (File.Exists(fullFileName))

            return matchFoundPrgInfo;
        }

        /// <summary>
        /// Rewrites the file without the entries whose isn equals prgInfo's. With
        /// updateDuplicateFlag, the first remaining entry marked duplicate that shares a form id
        /// with prgInfo has its flag cleared and is returned, so at most one entry is cleared. If
        /// the file is missing, nothing is written and null is returned.
        /// </summary>
        public ProgramInformation RemoveProgramFromProgramListJsonFile(ProgramInformation prgInfo, bool updateDuplicateFlag)
        {
            
            ProgramInformation masterProgInfo = null;
            JavaScriptSerializer js = new JavaScriptSerializer();
            // The converter omits isDuplicate when it is null as the list is written back.
            js.RegisterConverters(new[] { new CustomJavaScriptConverter() });
            List<ProgramInformation> newlist = new List<ProgramInformation>();
            string fullFileName = WriteJsonToFile.GetFullFileName(inputDir, "ProgramsList");

            if (File.Exists(fullFileName))
            {
                string streamJson = File.ReadAllText(fullFileName);
                List<ProgramInformation> list = js.Deserialize<List<ProgramInformation>>(streamJson);
                foreach (var progInfo in list)
                {
                    // Every entry with that isn is skipped, so repeated entries for it are all
                    // removed.
                    if (progInfo.isnPrg != prgInfo.isnPrg)//to skip duplicate entry
                    {                       

                        if (updateDuplicateFlag)
                        {
                            for (int i = 0; i < prgInfo.forms.Count; i++)
                            {
                                //find if any form in prgInfo is dup
                                for (int j = 0; j < progInfo.forms.Count && masterProgInfo == null; j++)
                                {
                                    // Form ids are compared case-sensitively here, and only an
                                    // entry already marked YES can become the returned master.
                                    if (prgInfo.forms[i].formId.Equals(progInfo.forms[j].formId) && progInfo.isDuplicate == ProgramInformation.IS_DUPLICATE)
                                    {
                                        progInfo.isDuplicate = null;
                                        masterProgInfo = progInfo;                                                        
                                        break;
                                    }
                                    
                                    if (masterProgInfo != null)
                                        break;   
                                }
                                if (masterProgInfo != null)
                                    break;
                            }
                        }                        
                        newlist.Add(progInfo);
                    }
                }

                // write this list to the ProgramsList file
                WriteJsonToFile.WriteJsonFile(js.Serialize(newlist), inputDir, "ProgramsList");
            }
            return masterProgInfo;
        }

        /// <summary>
        /// Merges programList into the file. An entry with the same isn has its name, forms, tasks
        /// and container replaced while its isDuplicate is kept, and an unmatched entry is
        /// appended. Without a file, programList is written as it is.
        /// </summary>
        public void SerializeProgramList()
        {
            JavaScriptSerializer js = new JavaScriptSerializer();
            js.RegisterConverters(new[] { new CustomJavaScriptConverter() });
            string fullFileName = WriteJsonToFile.GetFullFileName(inputDir, "ProgramsList");
            
            if (File.Exists(fullFileName))
            {
                string streamJson = File.ReadAllText(fullFileName);
                List<ProgramInformation> list = js.Deserialize<List<ProgramInformation>>(streamJson);
                // tmplist is the same list object as list, so entries appended below are also
                // searched for later items of programList.
                List<ProgramInformation> tmplist = list;
                bool isMatchFoundFlag = false;
                int tmpIndx = 0;
                foreach (var progInfo in programList)
                {
                    tmpIndx = -1;
                    isMatchFoundFlag = false;
                    foreach (var item in tmplist)
                    {
                        tmpIndx++;
                        if (progInfo.isnPrg == item.isnPrg)
                        {
                            item.programName = progInfo.programName;
                            item.forms = progInfo.forms;
                            item.tasks = progInfo.tasks;
                            item.container = progInfo.container;
                            isMatchFoundFlag = true;
                            break;
                        }
                    }
                    if (!isMatchFoundFlag)
                    {
                        list.Add(progInfo);
                    }                    
                }
                // programList now refers to the whole merged list, so later calls on this instance
                // start from it.
                programList = list;                
            }
            WriteJsonToFile.WriteJsonFile(js.Serialize(programList), inputDir, "ProgramsList");
        }
    }
}
