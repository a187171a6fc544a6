using com.torrimex.util;
using System;
using System.Collections.Generic;
using System.Windows.Controls;

using log4net;
using TorriMex.Studio.Program.Logic;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Property;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Program.Logic.Header;
using System.ComponentModel;

namespace TorriMex.Studio.Program.Logic.Header
{
	/// <summary>
	/// Header line for a function logic unit; its name is kept in the Break text, not in a separate
	/// property.
	/// </summary>
	public class LogicFunctionHeader : LogicTaskHeader
	{

		/// <summary>
		/// Function headers have no logic level or condition, only the props listed here.
		/// </summary>
		HashSet<PropType> props = new HashSet<PropType>()
			{
				PropType.LogicUnit,
				PropType.ExecuteOn,
				PropType.Returns,
				PropType.Scope,
				PropType.FunctionName,
			};

		public LogicFunctionHeader(Task task) : base(task)
		{
			
		}

		public override LogicHeaderType Logic_GetLogicHeaderType
		{
			get
			{
				return LogicHeaderType.Function;
			}
		}

		public Studio.Utils.Converters.EnumDisplayer ScopeComboBoxItems
		{
			get
			{
				// Rebuilt on every get, so the choices follow the task's current main-program
				// state.
				return CalculateScopeComboBoxItems();
			}
		}

		protected Studio.Utils.Converters.EnumDisplayer CalculateScopeComboBoxItems()
		{
			List<object> scopeValues = new List<object>();
			scopeValues.Add(BrkScope.Local);
			scopeValues.Add(BrkScope.Internal);
			// Global scope is offered only when the task is the main program; other tasks get
			// Local and Internal.
			if (Task.IsMainProgram)
			{
				scopeValues.Add(BrkScope.Global);
			}
			return TaskUtils.CreateEnumDisplayer(typeof(BrkScope), scopeValues);
		}

		public override String ObjectType
		{
            get
            {
                return Studio.Properties.Resources.Function_s;
            }
		}

		protected override HashSet<PropType> VirtualPropertiesPartialCollection
		{
			get
			{
				return props;
			}
		}

		public override TorriMex.Studio.Property.PropertyWithBindingFactory PropertyFactory
		{
			get
			{
				if (propertyFactory == null)
				{
					propertyFactory = new LogicFunctionHeaderPropertyFactory(this);
				}

				return propertyFactory;
			}
		}

		public override ValidationRulesSet CreateValidationRulesSet()
		{
			return new LogicFunctionHeaderValidationRulesSet(this);
		}

	}

	/// <summary>
	/// Maps function header properties; Returns has only an expression binding and no value
	/// binding.
	/// </summary>
	class LogicFunctionHeaderPropertyFactory : TaskLinePropertyFactory
	{
		public LogicFunctionHeaderPropertyFactory(TaskLine line)
			: base(line)
		{
			InitPropertyDescriptions();
		}

		void InitPropertyDescriptions()
		{
			// general tab
			propertyDescriptions.Remove(PropType.Text);
			propertyDescriptions[PropType.LogicUnit] = new PropertyDescription
			{
				ValuePropertyName = "DataObject.Level",
				ValueConverter = new TorriMex.Studio.Utils.EnumToStringConverter(typeof(BrkLevel))
			};

			propertyDescriptions[PropType.ExecuteOn] = new PropertyDescription
			{
				ValuePropertyName = "DataObject.ExecOn",
			};

			propertyDescriptions[PropType.FunctionName] = new PropertyDescription
			{
				ValuePropertyName = "DataObject.Text"
			};

			propertyDescriptions[PropType.Returns] = new PropertyDescription
			{
				ExpressionPropertyName = "DataObject.Expression.ReferencedElementKey"
			};

			propertyDescriptions[PropType.Scope] = new PropertyDescription
			{
				ValuePropertyName = "DataObject.Scope",
			};

		}
	}
}
