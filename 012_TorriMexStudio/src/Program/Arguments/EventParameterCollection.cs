/*
 * Shares the parameter collection of the user event an event reference points to; without a
 * referenced element the list stays empty.
 */
using TorriMex.Studio.Program.UserEvents;


namespace TorriMex.Studio.Program.Arguments
{
    class EventParameterCollection : ParametersManagerBase
    {
        public EventParameterCollection(TaskElementReference eventReference, Task task)
        {
            if (eventReference.HasReferencedElement)
            {
                UserEvent ue = (UserEvent)eventReference.ReferencedElement;
                dataElementCollection = ue.EventsParametersManager.DataElementCollection;
            }
        }
    }
}
