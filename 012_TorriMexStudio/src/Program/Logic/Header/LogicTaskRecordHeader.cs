/*
 * Defines the logic header used for task-level and record-level logic units. The header type and
 * display name are derived from the Break rather than fixed: the level is cast straight to
 * LogicHeaderType, and the name is the localized description of HeaderLineSelectedValue. The
 * header exposes three properties, bound through LogicTaskRecordHeaderPropertyFactory, which the
 * PropertyFactory getter creates on first use.
 */
using com.torrimex.util;
using System;
using System.Collections.Generic;
using System.Windows.Controls;

using log4net;
using TorriMex.Studio.Program.Logic;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Property;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.Utils.Converters;
using TorriMex.Studio.Program.Logic.Header;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic;

namespace TorriMex.Studio.Program.Logic.Header
{
	public class LogicTaskRecordHeader : LogicPrefixSuffixHeader
	{
		HashSet<PropType> props = new HashSet<PropType>()
			{
				PropType.LogicUnit,
				PropType.LogicLevel,
				PropType.ExecuteOn,
			};

		public LogicTaskRecordHeader(Task task) : base(task)
		{
		}

		public override LogicHeaderType Logic_GetLogicHeaderType
		{
			get
			{
				// A plain numeric cast from BrkLevel, so the result is only correct where both
				// enums give the level the same value.
				return (LogicHeaderType)this.Break.Level;
			}
		}

		public override string ObjectType
		{
			get
			{
				return Studio.Utils.Localization.GetLocalizedDescription(HeaderLineSelectedValue);
			}
		}

		public override TorriMex.Studio.Property.PropertyWithBindingFactory PropertyFactory
		{
			get
			{
				if (propertyFactory == null)
				{
					propertyFactory = new LogicTaskRecordHeaderPropertyFactory(this);
				}

				return propertyFactory;
			}
		}

		protected override HashSet<PropType> VirtualPropertiesPartialCollection
		{
			get
			{
				return props;
			}
		}

	}

	class LogicTaskRecordHeaderPropertyFactory : TaskLinePropertyFactory
	{
		public LogicTaskRecordHeaderPropertyFactory(LogicTaskRecordHeader line)
			: base(line)
		{
			InitPropertyDescriptions();
		}

		/// <summary>
		/// LogicLevel binds to the Break's Type, the same value HeaderLineSelectedType exposes.
		/// </summary>
		void InitPropertyDescriptions()
		{
			// general tab
			propertyDescriptions[PropType.LogicUnit] = new PropertyDescription
			{
				ValuePropertyName = "DataObject.Level",
				ValueConverter = new Studio.Utils.EnumToStringConverter(typeof(BrkLevel))
			};

			propertyDescriptions[PropType.LogicLevel] = new PropertyDescription
			{
				ValuePropertyName = "DataObject.Type"
			};

			propertyDescriptions[PropType.ExecuteOn] = new PropertyDescription
			{
				ValuePropertyName = "DataObject.ExecOn"
			};

		}
	}
}
