using com.torrimex.util;
using DataTasksLogic;
using TorriMex.Common.Util.Extension;
using System.Windows.Controls;
using TorriMex.Studio.Program.Logic;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Program.Utils;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Property;
using TorriMex.Studio.Program.Utils.TextEditorUtils;
using TorriMex.Studio.Program.Flow;
using TorriMex.Studio.Program.Logic.Header;
using TorriMex.Studio.Utils.Converters;
using TorriMex.Studio.RecomTasks;

namespace TorriMex.Studio.Program.Logic.Header
{
	/// <summary>
	/// Remark headers expose only the logic unit and execute-on on the property sheet.
	/// </summary>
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

			// Bound without a converter, unlike LogicUnit.
			propertyDescriptions[PropType.ExecuteOn] = new PropertyDescription
			{
				ValuePropertyName = "DataObject.ExecOn"
			};

		}
	}
}
