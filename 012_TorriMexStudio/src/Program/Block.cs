/*
 * Mirrors one block record of a task table between the studio object model and the native BLOCK
 * structure. ConvertFromDllElement copies the display position, close, mode, start and end fields
 * in from the native record, and ConvertToDllElement writes the same five fields back, so the two
 * methods have to stay field-for-field symmetric.
 */
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Bridge;
using com.torrimex.util;

namespace TorriMex.Studio.Program
{
    public class Block : TaskTableDataElementBase<StudioDllWrapper.BLOCK>
    {
        public Block(Task task)
            : base(task)
        {
        }

        public int DspPos { get; set; }

        public int Close { get; set; }

        /// <summary>
        /// Mode is the only property here that raises a change notification, and it does so only
        /// when the value actually differs.
        /// </summary>
        public BlockTypes Mode
        {
            get
            {
                return mode;
            }
            set
            {
                if (mode != value)
                {
                    mode = value;
                    OnPropertyChanged("Mode");
                }
            }
        }

        public int Start { get; set; }

        public int End { get; set; }

        public override int Isn { get; set; }

        public override int HeaderIsn { get; set; }

        protected override void ConvertToDllElement(StudioDllWrapper.BLOCK dllElement)
        {
            dllElement.dsp_pos = DspPos;
            dllElement.close = Close;
            // The native record holds the mode as a single char, so each BlockTypes value is
            // stored as its character code and cast back the same way when loading.
            dllElement.mode = (char)Mode;
            dllElement.start = Start;
            dllElement.end = End;
        }

        protected override void ConvertFromDllElement(StudioDllWrapper.BLOCK dllElement)
        {
            DspPos = dllElement.dsp_pos;
            Close = dllElement.close;
            // Because loading goes through the Mode setter, reading a record with a different mode
            // raises a Mode notification.
            Mode = (BlockTypes) dllElement.mode;
            Start = dllElement.start;
            End = dllElement.end;
        }

        private BlockTypes mode;
    }
}
