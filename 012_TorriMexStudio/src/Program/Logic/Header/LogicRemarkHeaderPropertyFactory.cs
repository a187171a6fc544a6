/*
 * Fills the property-description table for remark logic headers with just two bindings: LogicUnit,
 * shown through a BrkLevel enum-to-string converter, and ExecuteOn.
 */
using com.torrimex.util;
using System.Windows.Controls;
using TorriMex.Studio.Program.Logic;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Property;
using TorriMex.Studio.Program.Logic.Header;
using TorriMex.Studio.Utils.Converters;

namespace TorriMex.Studio.Program.Logic.Header
{
	public class LogicRemarkHeaderPropertyFactory : TaskLinePropertyFactory
	{
		public LogicRemarkHeaderPropertyFactory(LogicRemarkHeader line)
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

			propertyDescriptions[PropType.ExecuteOn] = new PropertyDescription
			{
				ValuePropertyName = "DataObject.ExecOn"
			};

		}
	}
}
