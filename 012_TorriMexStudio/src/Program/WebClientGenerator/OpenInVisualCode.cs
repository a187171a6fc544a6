/*
 * Opens the generated Angular project in the code editor by running cmd.exe, and can also position
 * the editor on a web form's component HTML file. Open builds the project folder and the HTML path
 * from RunAngularProcess, and uses GetFormComponentPath to generate the form's metadata and learn
 * its component file name. Failed checks are stored in output, but the editor is launched anyway.
 * run may then replace output with its own message, and Open returns true only when both the
 * checks and the launch succeeded.
 */
using TorriMex.Studio.Program.WebClientGenerator;
using System;
using System.Diagnostics;
using System.IO;

namespace TorriMex.Studio.Program.WebClientGenerator
{
    public class OpenInVisualCode
    {
        public static bool Open(Forms.FormData formData, out string output)
        {
            bool success = true;

            RunAngularProcess.Init(null);
            // With a workspace the folder is OutputFolder\WorkspaceName, otherwise
            // OutputProjectDir. The HTML path below is built from GetOutputProjectDir instead.
            string projectDir = RunAngularProcess.UsingWorkspace ? RunAngularProcess.OutputFolder + @"\" + RunAngularProcess.WorkspaceName : RunAngularProcess.OutputProjectDir;
            string OutputProjectDir = RunAngularProcess.GetOutputProjectDir;
            output = null;
            // A missing folder only records the error; the command is still built and run.
            if (!Directory.Exists(projectDir))
            {
                output = string.Format(Properties.Resources.AngularProject_not_found_s, OutputProjectDir);
                success = false;
            }
            string args = @"/c code ";
            if (formData != null)
            {
                if (formData.IsWebClient)
                {
                    string module_name = formData.Task.Program.RootTask.TaskHeader.GetModuleNameForWebModule();
                    string formComponentPath = GetFormComponentPath(formData);
                    // An empty result, from a blank form name or a failed build, opens just the
                    // project and records no error.
                    if (!String.IsNullOrEmpty(formComponentPath))
                    {
                        string htmlFilePath = OutputProjectDir + @"\src\app\magic\";
                        if (!String.IsNullOrEmpty(module_name) && !String.IsNullOrWhiteSpace(module_name))
                            htmlFilePath += module_name + @"\";
                        // Example: project dir P, module sales, component customer-form gives
                        // P\src\app\magic\sales\customer-form.component.html. A blank module name
                        // drops the sales segment.
                        htmlFilePath += formComponentPath + ".component.html";

                        if (File.Exists(htmlFilePath))
                        {
                            args += " -g \"" + htmlFilePath + "\"";
                        }
                        else
                        {
                            output = string.Format(Properties.Resources.HtmlFile_not_found_s, htmlFilePath);
                            success = false;
                        }
                    }
                }
                else
                {
                    output = string.Format(Properties.Resources.FormIsWrongType_s, formData.Name);
                    success = false;
                }
            }
            // Quotes are stripped so the directory cannot end the quoted argument early. A null
            // directory becomes an empty quoted argument.
            args += " \"" + (projectDir ?? string.Empty).Replace("\"", string.Empty) + "\"";
            bool runSuccess = run(args, ref output);

            if (success == false || runSuccess == false)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Generates metadata for this single form in a new ProgramsJsonGenerator and returns the
        /// first form file of its first module. Returns null when the metadata directory cannot be
        /// ensured, the form has no name, or the build fails.
        /// </summary>
        static string GetFormComponentPath(Forms.FormData formData)
        {
            WebGenerationFormValidation vStrategy = new WebGenerationFormValidation(7);

            if (!WriteJsonToFile.EnsureDirectoryExists(vStrategy.GetMetaDataDirectory()))
                return null;

            if (String.IsNullOrEmpty(formData.Name))
                return null;

            ProgramsJsonGenerator programBuilder = new ProgramsJsonGenerator(null,vStrategy);

            if (programBuilder.Build(formData))
                return programBuilder.Modules[0].form_files[0];
            else
                return null;
        }

        private static bool run(string args, ref string output)
        {
            bool hasError = false;
            ProcessStartInfo ProcessInfo = new ProcessStartInfo("cmd.exe", args);

            ProcessInfo.UseShellExecute = false;
            ProcessInfo.RedirectStandardOutput = true;
            ProcessInfo.RedirectStandardError = true;
            ProcessInfo.CreateNoWindow = true;

            Process compiler = new Process();
            compiler.StartInfo = ProcessInfo;
            try
            {
                compiler.Start();
                // Standard error is read to the end before waiting, so the child cannot stall on a
                // full error pipe.
                compiler.StandardError.ReadToEnd();
                compiler.WaitForExit();
            }
            catch
            {
                hasError = true;
            }
            // A thrown exception short-circuits before ExitCode is read. Either an exception or a
            // non-zero exit code is reported as the editor not being found.
            if (hasError || compiler.ExitCode != 0) 
            {
                output = TorriMex.Studio.Properties.Resources.VisualCodeNotFound_s;
                return false;
            }
            return true;
        }
    }
}
