/*
 * Abstract policy consulted during web client generation: subclasses decide which form checks
 * apply, which forms count and which generation steps run. The shared state is the
 * GenerationOperation bitmask, the ProgramList that the checks work on, and two flags set at
 * construction.
 */
using System.Collections.Generic;
using TorriMex.Studio.Project;
using TorriMex.Studio.Program.Forms;

namespace TorriMex.Studio.Program.WebClientGenerator
{
    public abstract class ValidateForms
    {
        /// <summary>
        /// Bit flags: 1 and 2 are the single steps, 3 combines them, 4 is a separate bit, and 7 is
        /// all three together. They are tested as (value &amp; flag) == flag, as
        /// SmartUXFormValidation does.
        /// </summary>
        public enum GENERATION_OPERATION
        {
            METADATA_UPDATE_ONLY = 1,
            PROGRAMLIST_UPDATE_ONLY = (1 << 1),
            METADATA_AND_PROGRAMLIST = (METADATA_UPDATE_ONLY | PROGRAMLIST_UPDATE_ONLY),
            DO_NOT_UPDT_DUPLICATE_FLAG = (1 << 2),
            METADATA_PROGRAMLIST_AND_CONFIG = (METADATA_AND_PROGRAMLIST | DO_NOT_UPDT_DUPLICATE_FLAG)
        };

        private int generationOperation;
        /// <summary>
        /// Stays null until it is assigned through ProgramList.
        /// </summary>
        private List<ProgramInformation> programList;
        private bool internalGenerationOfmetadata;
        private bool shouldSerializeMetadata;
        public int GenerationOperation
        {
            get { return generationOperation; }
            set { generationOperation = value; }
        }

        public List<ProgramInformation> ProgramList
        {
            get { return programList; }
            set { programList = value; }
        }


        public bool InternalGenerationOfmetadata
        {
            get { return internalGenerationOfmetadata; }
            set { internalGenerationOfmetadata = value; }
        }


        public bool ShouldSerializeMetadata
        {
            get { return shouldSerializeMetadata; }
            set { shouldSerializeMetadata = value; }
        }

        /// <summary>
        /// ShouldSerializeMetadata starts true for every subclass; only the internal-generation
        /// flag comes from the caller.
        /// </summary>
        public ValidateForms(bool internalMetadatageneration)
        {
            internalGenerationOfmetadata = internalMetadatageneration;
            shouldSerializeMetadata = true;
        }

        public abstract bool VerifyFormNames(List<ControlInfoForJson> views);
        public abstract bool VerifyFormUniqueName(List<ControlInfoForJson> views);
        public abstract bool VerifyDuplicateFormAndUniqueNames(List<ControlInfoForJson> views);
        public abstract bool VerifyControlNames(List<ControlInfoForJson> views);
        public abstract bool VerifyPathLength(List<ControlInfoForJson> views);
        public abstract void VerifyOpenTaskWindowPrograms();
        public abstract List<FormData> GetApplicableForms(Task task, List<FormData> allForms);
        public abstract bool ContinueSerializeMetadata();
        public abstract bool SerializeProgramList();
        public abstract bool GenerateConfigFiles();
        public abstract string GetMetaDataDirectory();
        public abstract bool AddWebModuleItemInConfig();
        public abstract bool ConfirmOutputPathCreation();
        public abstract void CopyMetaDataFilesToOutput();
    }
}
