using System.Collections.Generic;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Property;
using com.torrimex.util;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Program.Arguments;

namespace TorriMex.Studio.Program
{
    /// <summary>
    /// Class that holds properties of the Call Program Operation link.
    /// </summary>
    public class CallProgramOperation : CallOperationModeObject
    {
        /// <summary>
        /// Starts as a reference to a program component; ConvertFromDllElement fills its key from
        /// the engine's called item.
        /// </summary>
        private ComponentElementReference programIsn = new ComponentElementReference(MagicObjects.Program);
        /// <summary>
        /// Shared by every instance, so callers must not modify the set returned by
        /// CallOperationProperties.
        /// </summary>
        private static HashSet<PropType> properties = new HashSet<PropType>
        {
            PropType.PrgtskNum,
            PropType.ReturnValue,
            PropType.Form,
            PropType.SyncData,
            PropType.DestinationFrame,
            PropType.ReturnedRefName
        };

        public CallProgramOperation(Task task, BrkLevel breakLevel)
            : base(task, breakLevel)
        {

        }

        public override CallOperationMode CallOperationMode
        {
            get
            {
                return CallOperationMode.CallProgram;
            }
        }

        [PropertyUsedInHashCode]
        public ComponentElementReference ProgramIsn
        {
            get
            {
                return programIsn;
            }
        }

        [PropertyUsedInHashCode]
        public string ProgramName
        {
            get
            {
                // Returns an empty string, never null, when the key resolves to no element.
                string programName = "";

                if (programIsn != null)
                {
                    // Assumes the referenced element is a TaskHeader; any other type throws an
                    // invalid cast.
                    var program = (Repositories.Programs.TaskHeader)ProgramIsn.ReferencedElement;
                    if (program != null)
                        programName = program.Name;
                }

                return programName;
            }
        }

        public override HashSet<PropType> CallOperationProperties
        {
            get
            {
                return properties;
            }
        }

        public override void ConvertFromDllElement(StudioDllWrapper.CALL_OPERATION_ITEM dllElement)
        {
            // The called program's key is read before the base class converts the shared call
            // operation fields.
            ProgramIsn.ConvertFromDllElement(dllElement.calledItemComplexIsn);

            base.ConvertFromDllElement(dllElement);
        }

        public override void ConvertToDllElement(StudioDllWrapper.CALL_OPERATION_ITEM dllElement)
        {
            ProgramIsn.ConvertToDllElement(ref dllElement.calledItemComplexIsn);

            base.ConvertToDllElement(dllElement);
        }


        /// <summary>
        /// Builds the arguments dialog data from the called program's command line parameters.
        /// </summary>
        public override ArgumentsDialogData GetArgumentsDialogData()
        {
            Task calledTask = null;

            //we should open the called program to get its command line parameters
            //if selected program equal to task program we take it from current task, otherwise we open new task from CallProgramOperation
            if ((Task.Isn != ProgramIsn.ReferencedElementKey.Isn) && !ProgramIsn.IsKeyEmpty)
            {
                calledTask = Program.OpenAndLoadProgram(ProgramIsn.ReferencedElementKey.Isn).RootTask;//now we can safely open the program without overlaying
                // The freshly opened root task is unloaded straight away, so only its parameter
                // data is used.
                calledTask.UnLoad();//unload the new task from the old IO 
            }
            else if (!ProgramIsn.IsKeyEmpty)
            {
                calledTask = Task;
            }

            // The called program is already open, so no task id is handed on to be loaded.
            return new ArgumentsDialogData(ArgumentList, calledTask, true, null, Task, true);
        }
    }
}
