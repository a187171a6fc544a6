using System.Collections.ObjectModel;
using com.torrimex.util;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskProperties
{
	/// <summary>
	/// The choice lists that the task property strategies offer: every member of the property's
	/// enum that has a localized description.
	/// </summary>
	public partial class TaskPropertiesCacheStrategyStrategy
	{
		public ObservableCollection<ChoiceOption> CacheStrategyOptions
		{
			get { return ChoiceFactory.GetChoiceOptions(typeof(CacheStrategy)); }
		}
	}

	public partial class TaskPropertiesInitialModeStrategy
	{
		public ObservableCollection<ChoiceOption> InitialModeOptions
		{
			get { return ChoiceFactory.GetChoiceOptions(typeof(InitialMode)); }
		}
	}

	public partial class TaskPropertiesLockingStrategyStrategy
	{
		public ObservableCollection<ChoiceOption> LockingStrategyOptions
		{
			get { return ChoiceFactory.GetChoiceOptions(typeof(LockingStrategy)); }
		}
	}

	public partial class TaskPropertiesTransactionBeginStrategy
	{
		public ObservableCollection<ChoiceOption> TransBeginOptions
		{
			get { return ChoiceFactory.GetChoiceOptions(typeof(TransBegin)); }
		}
	}

	public partial class TaskPropertiesTransactionModeStrategy
	{
		public ObservableCollection<ChoiceOption> TransModeOptions
		{
			get { return ChoiceFactory.GetChoiceOptions(typeof(TransMode)); }
		}
	}
}
