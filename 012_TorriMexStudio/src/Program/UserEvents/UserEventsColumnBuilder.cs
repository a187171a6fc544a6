/*
 * Builds the user-events grid columns from the row properties. It narrows the TriggerType and
 * ForceExit combo boxes to fixed subsets and hides the Expose and PublicName columns in tasks that
 * are not main programs.
 */
using System;
using com.torrimex.util;
using TorriMex.Studio.Builders;
using System.Reflection;
using TorriMex.Studio.Repositories.Programs;

namespace TorriMex.Studio.Program.UserEvents
{
	public class UserEventsColumnBuilder : AttributeAwareColumnBuilder
	{
		Task Task = null;

		//Restricted sub sets per specific element type's fields
		static readonly TriggerType[] userEventsTriggerType = new TriggerType[] { TriggerType.None
									   , TriggerType.EntryOfExpression
									   , TriggerType.Internal
									   , TriggerType.Time};

		/// <summary>
		/// Only three force-exit modes are offered; the trigger list above offers four kinds and
		/// leaves out System, which TriggerValueCellElementProvider still maps to a template.
		/// </summary>
		static readonly ForceExit[] userEventsForceExit = new ForceExit[] {ForceExit.AtLeastOneRequired
									  , ForceExit.NoForceExit
									  , ForceExit.OnePerObject};

		public UserEventsColumnBuilder() : this(null) { }
		public UserEventsColumnBuilder(Task task) : base()
		{
			Task = task;
		}


		protected override System.Array GetEnumSubsetValues(PropertyInfo propInfo, ColumnPropertiesAttribute attr)
		{
			Type enumType = propInfo.PropertyType;

			Array values = null;
			// Matches on the enum's simple type name, so any enum named TriggerType or ForceExit
			// gets these subsets; other enums use the base behaviour.
			switch (enumType.Name)
			{
				case "TriggerType":
					values = userEventsTriggerType;
					break;
				case "ForceExit":
					values = userEventsForceExit;
					break;
				default:
					values = base.GetEnumSubsetValues(propInfo, attr);
					break;
			}
			return values;
		}

		protected override bool FillterProperty(string name)
		{
			// user event can be exposed only in main programs
			if (!Task.IsMainProgram)
			{
				if (name.Equals("Expose") || name.Equals("PublicName"))
                {
                    return false;
                }
			}

			return base.FillterProperty(name);
		}
	}
}
