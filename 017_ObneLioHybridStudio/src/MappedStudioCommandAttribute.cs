/*
 * Maps a StudioCommand to an MgAction by reading this attribute from the MgAction enum's fields.
 * The map is built on the first lookup and kept in a static dictionary, and a command with no
 * tagged field gives MgAction.Unknown.
 */
using System;
using System.Collections.Generic;
using TorriMex.Studio.Forms;
using ObneLio.HybridStudio.Bridge;

namespace ObneLio.HybridStudio
{
	class MappedStudioCommandAttribute : System.Attribute
	{
		private static Dictionary<StudioCommand, MgAction> commandMappings;

		public MappedStudioCommandAttribute(StudioCommand command) { Command = command; }

		public StudioCommand Command { get; set; }

		public static MgAction GetEquivalentAction(StudioCommand command)
		{
			if(commandMappings == null)
			{
				BuildDictionary();
			}
			MgAction value;
			if(commandMappings.TryGetValue(command, out value))
			{
				return value;
			}
			return MgAction.Unknown;
		}

		private static void BuildDictionary()
		{
			commandMappings = new Dictionary<StudioCommand, MgAction>();

			foreach (MgAction action in Enum.GetValues(typeof(MgAction)))
			{
				MappedStudioCommandAttribute attribute = Attribute.GetCustomAttribute(
						typeof(MgAction).GetField(action.ToString()),
						typeof(MappedStudioCommandAttribute)) as MappedStudioCommandAttribute;
				if (attribute != null)
				{
					// Dictionary.Add throws if two MgAction fields carry the same command.
					commandMappings.Add(attribute.Command, action);
				}
			}
		}
	}
}
