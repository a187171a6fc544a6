/*
 * Form validation policy for SmartUX generation, which reads and writes its program list in the
 * SmartUXInput directory. Most name, control and path checks pass unconditionally, and the window
 * and copy steps do nothing. The real check is VerifyDuplicateFormAndUniqueNames, which marks
 * entries of ProgramList whose form ids collide. The remaining switches answer from the
 * GenerationOperation bitmask given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web.Script.Serialization;
using TorriMex.Studio.Program.Forms;

namespace TorriMex.Studio.Program.WebClientGenerator
{
    public class SmartUXFormValidation : ValidateForms
    {
        private string inputDir;

        /// <summary>
        /// Passing true to the base turns on internal metadata generation.
        /// </summary>
        public SmartUXFormValidation(int generationOperation) : base(true)
        {
            GenerationOperation = generationOperation;
            inputDir = "SmartUXInput";
        }

        public override bool VerifyFormNames(List<ControlInfoForJson> views)
        {
            return true;
        }


        public override bool VerifyFormUniqueName(List<ControlInfoForJson> views)
        {
            return true;
        }

        /// <summary>
        /// Change the isDuplicate flag from null to True
        /// </summary>
        /// <param name="views">ControlInfo for the current Project's which is being generated</param>
        /// <returns>returns if any duplicate program names were found</returns>
        public override bool VerifyDuplicateFormAndUniqueNames(List<ControlInfoForJson> views)
        {
            // ProgramList must be set before this call; it is read, and its isDuplicate flags are
            // changed in place.
            bool isUnique = true;
            JavaScriptSerializer js = new JavaScriptSerializer();
            string fullFileName = WriteJsonToFile.GetFullFileName(inputDir, "ProgramsList");

            //   Compare form names in the Projects being generated
            for (int firstListIndx = 0; firstListIndx < ProgramList.Count; firstListIndx++)
            {
                // Pass 1 compares the programs being generated with one another. An unmarked
                // program keeps its forms, and each later unmarked program sharing a form id,
                // compared case-sensitively, is marked YES. Example: P1 and P2 both with the form
                // "/A/Main" leave P1 unmarked and mark P2.
                if (ProgramList[firstListIndx].isDuplicate == null)
                {
                    for (int secondListIndx = firstListIndx + 1; secondListIndx < ProgramList.Count; secondListIndx++)
                    {
                        if (ProgramList[secondListIndx].isDuplicate == null)
                        {
                            List<FormInformation> formList1 = ProgramList[firstListIndx].forms;
                            for (int formIndx1 = 0; formIndx1 < formList1.Count; formIndx1++)
                            {
                                List<FormInformation> formList2 = ProgramList[secondListIndx].forms;
                                for (int formIndx2 = 0; formIndx2 < formList2.Count; formIndx2++)
                                {
                                    if (formList1[formIndx1].formId.Equals(formList2[formIndx2].formId))
                                    {
                                        ProgramList[secondListIndx].isDuplicate = ProgramInformation.IS_DUPLICATE;
                                        isUnique = false;
                                        break;
                                    }
                                }

                                // Once the second program is marked, its remaining comparisons
                                // against the first are skipped.
                                if (ProgramList[secondListIndx].isDuplicate != null)
                                    break;
                            }
                        }
                    }
                }
            }

            if (File.Exists(fullFileName))
            {
                // Compare form names in the Projects being generated against all projects already written to the ProgramList.json 
                string streamJson = File.ReadAllText(fullFileName);
                // Deserialized with the default mapping, since no converter is registered.
                List<ProgramInformation> projectListInfo = js.Deserialize<List<ProgramInformation>>(streamJson);
                int progIndx = 0;

                // Pass 2 checks each program, marked or not, against every entry already in the
                // file, comparing ids without regard to case.
                if (projectListInfo.Count > 0)
                {
                    for (int currentlistIndx = 0; currentlistIndx < ProgramList.Count; currentlistIndx++)
                    {
                        List<FormInformation> currentProjFormList = ProgramList[currentlistIndx].forms;
                        foreach (var prgInfo in projectListInfo)
                        {
                            List<FormInformation> listNForms = prgInfo.forms;
                            for (int currentProForm_indx = 0; currentProForm_indx < currentProjFormList.Count; currentProForm_indx++)
                            {
                                for (int listIndx2 = 0; listIndx2 < listNForms.Count; listIndx2++)
                                {
                                    if (listNForms[listIndx2].formId.Equals(currentProjFormList[currentProForm_indx].formId, StringComparison.OrdinalIgnoreCase))// skip comparison if isnPrg and formIsn found in the programsList file are equal.
                                    {
                                        // A match counts only when the program isn or the form isn
                                        // differs, so regenerating the same form of the same
                                        // program is not a clash.
                                        if ( prgInfo.isnPrg != ProgramList[currentlistIndx].isnPrg || listNForms[listIndx2].formIsn != currentProjFormList[currentProForm_indx].formIsn ) 
                                        {
                                            isUnique = false;
                                            // progIndx rises with currentlistIndx, once per
                                            // program, so it indexes the program being checked.
                                            ProgramList[progIndx].isDuplicate = ProgramInformation.IS_DUPLICATE;
                                            break;
                                        }
                                    }
                                }
                                // Once this program is marked, its remaining forms are skipped.
                                if (ProgramList[currentlistIndx].isDuplicate != null)
                                    break;
                            }

                        }
                        progIndx++;
                    }
                }

            }
            return isUnique;
        }

        public override bool VerifyControlNames(List<ControlInfoForJson> views)
        {
            return true;
        }

        public override bool VerifyPathLength(List<ControlInfoForJson> views)
        {
            return true;
        }

        public override void VerifyOpenTaskWindowPrograms()
        {
            return;
        }
        public override List<FormData> GetApplicableForms(Task task, List<FormData> allForms) //This method is overridden as SMART UX supports nested programs. 
        {
            // Returns allForms itself, with no filtering.
            return allForms;
        }

        public override bool ContinueSerializeMetadata()
        {
            // Each switch tests its bits in GenerationOperation. With 3 (metadata and program
            // list), this method and SerializeProgramList return true, while GenerateConfigFiles,
            // which needs all of 7, returns false.
            if ((GenerationOperation & (int)GENERATION_OPERATION.METADATA_UPDATE_ONLY) != (int)GENERATION_OPERATION.METADATA_UPDATE_ONLY)
                return false;
            
            return true;
        }

        public override bool AddWebModuleItemInConfig()
        {
            // Web module items are never added to the config for SmartUX.
            return false;
        }

        public override bool SerializeProgramList()
        {
            if ((GenerationOperation & (int)GENERATION_OPERATION.PROGRAMLIST_UPDATE_ONLY) != (int)GENERATION_OPERATION.PROGRAMLIST_UPDATE_ONLY)
                return false;
            return true;
        }

        public override bool GenerateConfigFiles()
        {
            if ((GenerationOperation & (int)GENERATION_OPERATION.METADATA_PROGRAMLIST_AND_CONFIG) != (int)GENERATION_OPERATION.METADATA_PROGRAMLIST_AND_CONFIG)
                return false;
            return true;
        }

        public override string GetMetaDataDirectory()
        {
            return inputDir;
        }

        public override void CopyMetaDataFilesToOutput()
        {
            return;
        }

        public override bool ConfirmOutputPathCreation()
        {
            return true;
        }
    }
}
