/*
 * Chooses the cell template for a user event's trigger value by mapping its TriggerType to a
 * resource key, so each trigger kind gets its own editor; anything that is not a UserEvent, or a
 * trigger type not listed, gets an empty key.
 */
using com.torrimex.util;
using TorriMex.Common.Controls;

namespace TorriMex.Studio.Program.UserEvents
{
	class TriggerValueCellElementProvider : ITemplateResourceNameProvider
	{
		#region ITemplateResourceNameProvider Members

		public object GetTemplateResourceKey(object dataItem)
		{
			string templateResourceKey = string.Empty;
			UserEvent userEvent = dataItem as UserEvent;
			if (userEvent != null)
			{
				switch (userEvent.TriggerType)
				{
					case TriggerType.EntryOfExpression:
						templateResourceKey = "UserEventsTriggerValue_ExpressionEdit";
						break;
					case TriggerType.Time:
						templateResourceKey = "UserEventsTriggerValue_TimerEdit";
						break;
					case TriggerType.None:
						templateResourceKey = "UserEventsTriggerValue_NoneEdit";
						break;
					case TriggerType.Internal:
						templateResourceKey = "UserEventsTriggerValue_InternalEdit";
						break;
					case TriggerType.System:
						templateResourceKey = "UserEventsTriggerValue_SystemEdit";
						break;

					default:
						break;
				}
			}
			return templateResourceKey;
		}

		#endregion
	}
}
