/*
 * Base class for prefix and suffix logic headers that filters the allowed choices by the Break's
 * level. The logic-level choices depend on that level: control logic adds Verification, variable
 * logic allows only Disabled and Change, and other levels get no list. The type combo box offers
 * Prefix and Suffix, plus Verify at control level. A "Type" change on the data object is re-raised
 * as HeaderLineSelectedType, so bindings to that property stay in step with the Break.
 */
using log4net;
using com.torrimex.util;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Utils;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TorriMex.Studio.Utils.Converters;
using TorriMex.Studio.Program.Logic.Header;
using TorriMex.Studio.Property;
using System.ComponentModel;
using TorriMex.Studio.Validation;

namespace TorriMex.Studio.Program.Logic.Header
{
	public class LogicPrefixSuffixHeader : LogicTaskHeader
	{
		/// <summary>
		/// Nine levels used for Group, Record and Task logic.
		/// </summary>
		private LogicLevel[] logicLevelPrefixSuffixOptions =
			{
				LogicLevel.Disabled,
				LogicLevel.PostReadBeforeAutoCalc,
				LogicLevel.PostReadAfterAutoCalc,
				LogicLevel.BeforeAnyWriteOrDelete,
				LogicLevel.BeforeWriteBeforeAutoCalc,
				LogicLevel.AfterWriteBeforeCommitWorkTx,
				LogicLevel.AfterCommit,
				LogicLevel.BeforeDelete,
				LogicLevel.AfterDelete
			};

		/// <summary>
		/// The same nine levels plus Verification, used only for Control logic.
		/// </summary>
		private LogicLevel[] logicLevelPrefixSuffixVerificationOptions =
			{
				LogicLevel.Disabled,
				LogicLevel.PostReadBeforeAutoCalc,
				LogicLevel.PostReadAfterAutoCalc,
				LogicLevel.BeforeAnyWriteOrDelete,
				LogicLevel.BeforeWriteBeforeAutoCalc,
				LogicLevel.AfterWriteBeforeCommitWorkTx,
				LogicLevel.AfterCommit,
				LogicLevel.BeforeDelete,
				LogicLevel.AfterDelete,
				LogicLevel.Verification
			};

		/// <summary>
		/// Variable logic can only be disabled or run on change.
		/// </summary>
		private LogicLevel[] logicLevelChangeOption = { LogicLevel.Disabled, LogicLevel.Change };

		public LogicPrefixSuffixHeader(Task task) : base(task)
		{
		}

		protected Studio.Utils.Converters.EnumDisplayer CalculateTypeComboBoxItems()
		{
			List<object> types = new List<object>();
			var list = new object[] { BrkType.Prefix, BrkType.Suffix };
			types.AddRange(list);
			// Verify is added only at control level. For example, a Record header offers just
			// Prefix and Suffix.
			if (this.Break.Level == BrkLevel.Control)
			{
				types.Add(BrkType.Verify);
			}
			return TaskUtils.CreateEnumDisplayer(typeof(BrkType), types);
		}

		public Studio.Utils.Converters.EnumDisplayer TypeComboBoxItems
		{
			get
			{
				return CalculateTypeComboBoxItems();
			}
		}

		public BrkType HeaderLineSelectedType
		{
			get
			{
				return Break.Type;
			}
			set
			{
				// The assignment and its notification happen only when the type differs; the new
				// value travels with the event.
				if (Break.Type != value)
				{
					Break.Type = value;
					OnPropertyChanged("HeaderLineSelectedType", value);
				}
			}
		}

		public ObservableCollection<ChoiceOption> logicLevelOptions
		{
			get
			{
				// Recomputed on every read from the current Break level, so a level change is
				// reflected the next time it is read.
				LogicLevel[] logicLevelArray = GetLogicLevelOptions();
				return ChoiceFactory.GetChoiceOptions(typeof(LogicLevel), logicLevelArray);
			}
		}

		private LogicLevel[] GetLogicLevelOptions()
		{
			LogicLevel[] methodOptions = null;

			switch (this.Break.Level)
			{
				case BrkLevel.Group:
				case BrkLevel.Record:
				case BrkLevel.Task:
					methodOptions = this.logicLevelPrefixSuffixOptions;
					break;
				case BrkLevel.Control:
					methodOptions = this.logicLevelPrefixSuffixVerificationOptions;
					break;
				case BrkLevel.Variable:
					methodOptions = this.logicLevelChangeOption;
					break;
				// System, User and any unlisted level fall through and return null.
				case BrkLevel.System:
				case BrkLevel.User:
				default:
					break;
			}
			return methodOptions;
		}

		protected override void dataObject_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			var args = e as PropertyValueEventArgs;
			if (e.PropertyName == "Type")
			{
				// Passes NewValue from PropertyValueEventArgs. All other property names go to the
				// base handler.
				OnPropertyChanged("HeaderLineSelectedType", args.NewValue);
			}
			else
			{
				base.dataObject_PropertyChanged(sender, e);
			}
		}
	}
}
