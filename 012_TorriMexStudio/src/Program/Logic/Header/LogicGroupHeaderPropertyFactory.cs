/*
 * Fills the property-description table for group logic headers with binding paths for LogicUnit,
 * LogicLevel, Variable and ExecuteOn. Variable is bound to the key of the referenced variable, and
 * LogicUnit is shown through a BrkLevel enum-to-string converter.
 */
using com.torrimex.util;
using System;
using TorriMex.Studio.Program.Logic;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils.Converters;
using  TorriMex.Studio.Program.Logic.Header;

namespace TorriMex.Studio.Program.Logic.Header
{
	class LogicGroupHeaderPropertyFactory : TaskLinePropertyFactory
	{
		public LogicGroupHeaderPropertyFactory(TaskLine line)
			: base(line)
		{
			InitPropertyDescriptions();
		}

		void InitPropertyDescriptions()
		{
			// general tab
			propertyDescriptions[PropType.LogicUnit] = new PropertyDescription
			{
				ValuePropertyName = "DataObject.Level",
				ValueConverter = new EnumToStringConverter(typeof(BrkLevel))
			};

			propertyDescriptions[PropType.LogicLevel] = new PropertyDescription
			{
				ValuePropertyName = "DataObject.Type",
			};

			// Binds the referenced element key of MgVarVeeName, which is the Break's Reference.
			propertyDescriptions[PropType.Variable] = new PropertyDescription
			{
				ValuePropertyName = "MgVarVeeName.ReferencedElementKey",
			};

			propertyDescriptions[PropType.ExecuteOn] = new PropertyDescription
			{
				ValuePropertyName = "DataObject.ExecOn",
			};

		}
	}
}
