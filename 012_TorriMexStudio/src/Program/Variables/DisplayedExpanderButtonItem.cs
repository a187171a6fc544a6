/*
 * Holds the text an expander button shows, fixed at construction from the task name.
 */
namespace TorriMex.Studio.Program.Variables
{
    public class DisplayedExpanderButtonItem
    {
        public string ExpanderDisplayName { get; private set; }

        public DisplayedExpanderButtonItem(string taskName)
        {
            ExpanderDisplayName = taskName;
        }
    }
}
