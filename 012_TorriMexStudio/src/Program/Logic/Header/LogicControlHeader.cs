/*
 * Defines the logic header for control-level logic units, whose control name is stored in the
 * Break's Text. The header exposes five property types: LogicUnit, LogicLevel, ControlName,
 * Condition and ExecuteOn. Their binding paths come from LogicControlHeaderPropertyFactory, which
 * the PropertyFactory getter creates on first use and then reuses. Filter narrows the candidates
 * offered for ControlName to display forms that match the task's client kind and to data-bound,
 * top-level controls. Validation is delegated to LogicControlHeaderPropertiesValidationRulesSet.
 */
using log4net;
using TorriMex.Studio.Property;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Utils;
using com.torrimex.util;
using TorriMex.Studio.Program.Logic;
using System.ComponentModel;
using TorriMex.Studio.Program.Logic.Header;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using System.Collections.Generic;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic;
using TorriMex.Studio.Validation;
using com.torrimex.controls;
using TorriMex.Studio.Utils.Converters;
using System.Windows;
using System.Windows.Controls;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Variables;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Program.Forms;

namespace TorriMex.Studio.Program.Logic.Header
{
	public class LogicControlHeader : LogicPrefixSuffixHeader
	{
		/// <summary>
		/// Property types this header hands to the base class through
		/// VirtualPropertiesPartialCollection; each has a matching entry in
		/// LogicControlHeaderPropertyFactory.
		/// </summary>
		HashSet<PropType> props = new HashSet<PropType>()
			{
				PropType.LogicUnit,
				PropType.LogicLevel,
				PropType.ControlName,
				PropType.Condition,
				PropType.ExecuteOn
			};

		public LogicControlHeader(Task task) : base(task)
		{
		}

		public override LogicHeaderType Logic_GetLogicHeaderType
		{
			get
			{
				return LogicHeaderType.Control;
			}
		}

		public override string ObjectType
		{
			get
			{ 
				return Studio.Properties.Resources.Control_s;
			}
		}

		public override TorriMex.Studio.Property.PropertyWithBindingFactory PropertyFactory
		{
			get
			{
				// The factory is built lazily and kept in the inherited field, so every later read
				// returns the same instance.
				if (propertyFactory == null)
				{
					propertyFactory = new LogicControlHeaderPropertyFactory(this);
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

		public string ControlName
		{
			get
			{
				return Break.Text;
			}

			set
			{
				// string.Equals also copes with null on either side, so the notification fires
				// only on a real change, including a change from null to a name.
				if (!string.Equals(Break.Text,value))
				{
					Break.Text = value;
					OnPropertyChanged("ControlName");
				}
			}
		}

		// select only forms matching the task's interface, and controls bound to data
		public override bool Filter(object obj, string propertyName)
		{
			if (propertyName == PropType.ControlName.ToString())
			{
				if (obj is TorriMex.Studio.Program.DisplayForms.DisplayForm)
				{
					var displayForm = obj as TorriMex.Studio.Program.DisplayForms.DisplayForm;
					
					// Each interface type pairs with one task kind. For example, a FormBrowser
					// form is offered only when Task.IsTaskBrowser is true.
					return (displayForm.InterfaceType == ModelType.FormRichClient &&
							Task.IsTaskRichClient) ||
							(displayForm.InterfaceType == ModelType.FormGui0 &&
							Task.IsTaskOnLine) ||
							(displayForm.InterfaceType == ModelType.FormBrowser &&
							Task.IsTaskBrowser);
				}
				if (obj is ControlData)
				{
					var controlData = obj as ControlData;
					// A control qualifies only if it is not a subform, not static and not a table,
					// and its property list reports a DataVee above zero and a DataParent of zero.
					return !controlData.IsSubForm && !controlData.IsStatic && !controlData.IsTable &&
						controlData.PropList.DataVee() > 0 && controlData.PropList.DataParent() == 0;
				}
			}
			// Any other property name, or any other object type, is not filtered out.
			return true;
		}

		public override ValidationRulesSet CreateValidationRulesSet()
		{
			return new LogicControlHeaderPropertiesValidationRulesSet(this);
		}


	}

	class LogicControlHeaderPropertyFactory : TaskLinePropertyFactory
	{
		public LogicControlHeaderPropertyFactory(TaskLine line)
			: base(line)
		{
			InitPropertyDescriptions();
		}

		/// <summary>
		/// Maps each property type to the path its value binds to. LogicUnit is shown through an
		/// enum-to-string converter over BrkLevel.
		/// </summary>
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


			propertyDescriptions[PropType.ControlName] = new PropertyDescription
			{
				ValuePropertyName = "ControlName"
			};

			// Condition carries two paths: a true/false value and the key of a referenced
			// expression.
			propertyDescriptions[PropType.Condition] = new PropertyDescription
			{
				ValuePropertyName = "ConditionExpression.TrueFalse",
				ExpressionPropertyName = "ConditionExpression.Expression.ReferencedElementKey"
			};

			propertyDescriptions[PropType.ExecuteOn] = new PropertyDescription
			{
				ValuePropertyName = "DataObject.ExecOn",
			};

		}

	}
}
