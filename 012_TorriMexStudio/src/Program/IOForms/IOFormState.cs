using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Program.IOForms
{
    /// <summary>
    /// this class contains a snapshot of the IOForm states in the task. with the FormChanges event, consumers can
    /// get updates of the task's forms changes (this is relevant in invoke task zoomed mode)
    /// </summary>
    public class IOFormState
    {
        /// <summary>
        /// Snapshot of one form's state. Setters are private and assigned only in the constructor,
        /// so a captured state does not change after creation.
        /// </summary>
        public int FormIsn { get; private set; }
        public short ReportNumber { get; private set; }
        public com.torrimex.util.Area Area { get; private set; }
        public bool ShowGrid { get; private set; }
        public string FormName { get; private set; }
        public long Width { get; private set; }
        public long Height { get; private set; }
        public long PrintAttribute { get; private set; }

        public IOFormState(int formIsn, short reportNumber, com.torrimex.util.Area area, bool showGrid, 
            string formName, long width, long height, long printAttribute)
        {
            FormIsn = formIsn;
            ReportNumber = reportNumber;
            Area = area;
            ShowGrid = showGrid;
            FormName = formName;
            Width = width;
            Height = height;
            PrintAttribute = printAttribute;
        }
    }
}
