
/*
 * Static flags, shared by the whole process, that record open autocomplete and signature-help
 * sessions; IntellisenseSessionIsOpen is true while either one is open.
 */
namespace TorriMex.Studio.Program.Expressions
{
    public class IntellisenseSessionTracker
    {
        public static bool AutocompleteSessionIsOpen { get; set; }
        public static bool SignatureHelpSessionIsOpen { get; set; }
        public static bool IntellisenseSessionIsOpen
        {
            get
            {
                return AutocompleteSessionIsOpen || SignatureHelpSessionIsOpen;
            }
        }

        public IntellisenseSessionTracker()
        {
        }
    }
}
