/*
 * Checks the list of view descriptions for web client generation before metadata is written,
 * reading each view's "id" and "component_path" properties. Each Verify method shows a message box
 * and returns false to stop. Errors stop it outright, while Yes/No warnings let the user go on.
 * VerifyFormNames is the only check that tests whether the "id" key is present, and the other
 * checks read the keys directly. The remaining overrides set how generation runs: metadata goes to
 * the relative "input" directory, config files are generated, the program list is not serialized,
 * and copying and output path confirmation are handed to RunAngularProcess.
 */
using TorriMex.Studio.Forms.Dialog.Web.WebCommonUtils;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.WebClientGenerator;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace TorriMex.Studio.Program.WebClientGenerator
{
    public class WebGenerationFormValidation : ValidateForms
    {
        /// <summary>
        /// Holds the relative directory name set in the constructor; it is returned as the metadata
        /// directory and passed to the copy step.
        /// </summary>
        string inputDir;
        public WebGenerationFormValidation(int generationOperation) : base(false)
        {
            // Stored on the base-class property; this class does not read it itself.
            this.GenerationOperation = generationOperation;
            this.inputDir = "input";
        }

        // Validate form names
        public override bool VerifyFormNames(List<ControlInfoForJson> views)
        {
            // Rejects the list if any view lacks an "id" key, before the cast of props["id"]
            // below.
            if (views.Where(c => !c.props.ContainsKey("id")).Count() > 0)
            {
                MgMessageBox.Show(Properties.Resources.EmptyFormNames_s, Properties.Resources.Error_s, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                return false;
            }

            // Names are lower-cased, so the messages show lower-cased names and the checks below
            // only ever see lowercase letters.
            List<string> formNames = views.Select(c => ((string)c.props["id"]).ToLower()).ToList();

            // Empty space in form name
            IEnumerable<string> formWithSpace = formNames.Where(c => c.Contains(' ')).Select(c => "\"" + c + "\" ");

            if (formWithSpace.Count() > 0)
            {
                MgMessageBox.Show(Properties.Resources.FormNamesContainsSpaces_s + String.Concat(formWithSpace), Properties.Resources.Error_s, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                return false;
            }

            // The first character must be a letter, underscore or dollar sign, and later
            // characters may also be digits. For example, "form1" passes, but "1form" and "form-a"
            // do not.
            const string REGEX_PATTERN = @"^[a-zA-Z_$][0-9a-zA-Z_$]*$";
            IEnumerable<string> formWithSyntaxError = formNames.Where(c => !System.Text.RegularExpressions.Regex.IsMatch(c, REGEX_PATTERN)).Select(c => "\"" + c + "\" ");

            if (formWithSyntaxError.Count() > 0)
            {
                // This is only a warning: Yes lets validation pass, while No, which is also the
                // default, fails it.
                if (MgMessageBox.Show(String.Format(Properties.Resources.FormNamesContainsUnusualCharacters_s, String.Concat(formWithSyntaxError)), Properties.Resources.Warning_s, MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No) == MessageBoxResult.No)
                    return false;
            }

            return true;
        }

        // Validate folder and task names
        public override bool VerifyFormUniqueName(List<ControlInfoForJson> views)
        {
            // A single listed punctuation character anywhere in the path matches, because the
            // pattern is not anchored. For example, "sales.orders" is flagged for its dot, while
            // spaces and slashes are not in the class.
            const string REGEX_MORE_INVALIDATE_CHARACTERS = "[~;`:!@#%\\^\\&\\*\\(\\)=\\+\\[\\{\\}\\]\\|'\\,\\?\\<\\>\\.\"]";

            IEnumerable<string> formWithSpecialChars = views.Select(c => ((string)c.props["component_path"]).ToLower()).ToList()
                .Where(c => System.Text.RegularExpressions.Regex.IsMatch(c, REGEX_MORE_INVALIDATE_CHARACTERS)).Select(c => "\"" + c + "\" ");

            if (formWithSpecialChars.Count() > 0)
            {
                if (MgMessageBox.Show(String.Format(Properties.Resources.FolderOrTaskNamesContainsUnusualCharacters_s, String.Concat(formWithSpecialChars)), Properties.Resources.Warning_s, MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No) == MessageBoxResult.No)
                    return false;
            }

            return true;
        }

        // Validate duplicate form names
        public override bool VerifyDuplicateFormAndUniqueNames(List<ControlInfoForJson> views)
        {
            // The key is the path and the id joined with no separator and lower-cased, so
            // "Sales"+"Orders" and "sales"+"orders" count as duplicates.
            IEnumerable<string> duplicateFormNames = views.Select(c => ((string)c.props["component_path"] + (string)c.props["id"]).ToLower()).ToList()
               .GroupBy(x => x)
               .Where(group => group.Count() > 1)
               .Select(group => "\"" + group.Key + "\" ");

            if (duplicateFormNames.Count() > 0)
            {
                MgMessageBox.Show(Properties.Resources.DuplicateForms_s + String.Concat(duplicateFormNames), Properties.Resources.Errors_s, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                return false;
            }
            return true;
        }

        // Validate forms with empty control names
        public override bool VerifyControlNames(List<ControlInfoForJson> views)
        {
            // Stops at the first view whose control tree has a control without an id, so only one
            // message is shown.
            foreach (ControlInfoForJson view in views)
            {
                if (VerifyControlName(view) != null)
                {
                    string msg;
                    // The message depends on the top-level view's controlType, not on the
                    // offending child. An empty type names the view's id and task, and any other
                    // type gives a generic message.
                    if (string.IsNullOrEmpty(view.controlType))
                    {
                        msg = string.Format(Properties.Resources.NoControlName_s, view.props["id"], view.GetComponentTaskName());
                    }
                    else
                    {
                        msg = Properties.Resources.No_unnamed_control_s;
                    }
                    MgMessageBox.Show(msg, Properties.Resources.Error_s, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Searches depth-first, checking the node before its children. It returns the first
        /// control whose "id" is missing or empty, or null if every id in the subtree is set. A
        /// null children list is treated as a leaf.
        /// </summary>
        private ControlInfoForJson VerifyControlName(ControlInfoForJson info)
        {
            if (!info.props.ContainsKey("id") || string.IsNullOrEmpty((string)info.props["id"]))
            {
                return info;
            }
            if (info.children != null)
            {
                foreach (ControlInfoForJson child in info.children)
                {
                    ControlInfoForJson errInfo = VerifyControlName(child);
                    if (errInfo != null)
                    {
                        return errInfo;
                    }
                }
            }
            return null;
        }

        public override bool VerifyPathLength(List<ControlInfoForJson> views)
        {
            const int MAX_LENGTH_FOLDER_NAME = 248;

            string strMagicMetadataDir = RunAngularProcess.GetMagicMetadataDirectory();

            foreach (ControlInfoForJson view in views)
            {
                string strFolder = String.Empty;

                // Only the returned relative path is used here, and strFolder is filled by ref but
                // not read.
                string lastPath = ProgramsJsonGenerator.getCreateFileInPath(view, ref strFolder); // Only For checking path length only
                // For example, a 200-character metadata directory plus a 48-character relative
                // path gives 249 characters, which is over the limit.
                string entirePath = strMagicMetadataDir + "\\" + lastPath;

                // The comparison is strict, so exactly 248 characters still passes.
                if (entirePath.Length > MAX_LENGTH_FOLDER_NAME)
                {
                    MgMessageBox.Show(Properties.Resources.JsonFileNameLengthGetsToWindowLimitation_s + "\n" + lastPath, Properties.Resources.Error_s, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                    return false;
                }
            }
            return true;
        }

        // Verify Task Properties Open Task Window = NO
        public override void VerifyOpenTaskWindowPrograms()
        {
            // Only a warning is shown; the method returns nothing, so generation is not stopped.
            if (WebCommonUtil.SelectedOpenTitleNoProgramCount != 0)
            {
                MgMessageBox.Show(Properties.Resources.TaskPropertiesOpenTaskWindowSetNo_s, Properties.Resources.Warning_s, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.No);
            }
        }

        // Get all applicable forms
        public override List<FormData> GetApplicableForms(Task task, List<FormData> allForms)
        {
            List<FormData> applicableForms = new List<FormData>();

            // An empty allForms list gives an empty result.
            if (allForms.Count > 0)
            {
                // Forms that are in the Main display
                if (task.TskrData.MainDisplay.IsKeyEmpty)
                    applicableForms.Add(allForms[0]);
                else
                    applicableForms.AddRange(allForms);
            }
            return applicableForms;
        }

        public override bool ContinueSerializeMetadata()
        {
            // Passes the base-class flag through unchanged.
            return ShouldSerializeMetadata;
        }

        public override bool SerializeProgramList()
        {
            // The web generator never serializes the program list.
            return false;
        }

        public override bool GenerateConfigFiles()
        {
            return true;
        }

        public override string GetMetaDataDirectory()
        {
            // Returns the relative "input" directory set in the constructor.
            return inputDir;
        }

        public override bool AddWebModuleItemInConfig()
        {
            return true;
        }

        public override void CopyMetaDataFilesToOutput()
        {
            // Copies from the same "input" directory that GetMetaDataDirectory reports.
            RunAngularProcess.CopyMetaDataFilesToOutput(inputDir);
        }

        public override bool ConfirmOutputPathCreation()
        {
            // Returns whatever RunAngularProcess reports for the output path confirmation.
            return RunAngularProcess.ConfirmOutputPathCreation();
        }
    }
}
