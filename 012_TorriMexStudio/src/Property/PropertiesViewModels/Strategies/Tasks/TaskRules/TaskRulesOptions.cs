using System.Collections.ObjectModel;
using com.torrimex.util;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskRules
{
	/// <summary>
	/// The choice lists that the logic line strategies offer: every member of the property's enum
	/// that has a localized description.
	/// </summary>
	partial class TaskRulesFlwModeStrategy
	{
		public ObservableCollection<ChoiceOption> ExpectedOptions
		{
			get { return ChoiceFactory.GetChoiceOptions(typeof(FlwMode)); }
		}
	}

	partial class TaskRulesExecuteOnStrategy
	{
		public ObservableCollection<ChoiceOption> ExecOnOptions
		{
			get { return ChoiceFactory.GetChoiceOptions(typeof(ExecOn)); }
		}
	}

	partial class TaskRulesScopeStrategy
	{
		public ObservableCollection<ChoiceOption> AccessOptions
		{
			get { return ChoiceFactory.GetChoiceOptions(typeof(BrkScope)); }
		}
	}
}
