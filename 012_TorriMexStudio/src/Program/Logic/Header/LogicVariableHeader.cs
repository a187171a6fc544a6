/*
 * Defines the logic header for variable-change logic, which refers to a variable through the
 * Break's Reference. Filter overloads restrict variable choices to non-logic items and containers
 * of the same task. FirstParameterFieldIsn and SecondParameterFieldIsn scan the field-selection
 * lines under this header and return the field of the first or second parameter.
 * ConvertFromDllElement registers MgVarVeeName as the value-setter callback after the base
 * conversion. The properties are bound through LogicVariableHeaderPropertyFactory, created lazily.
 */
using com.torrimex.util;
using System;
using System.Collections.Generic;
using System.Linq;


using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.DisplayForms;
using TorriMex.Studio.Program.Logic;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Program.Variables;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;
using System.Linq.Expressions;
using TorriMex.Studio.Program.Logic.Header;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic;

namespace TorriMex.Studio.Program.Logic.Header
{
	public class LogicVariableHeader : LogicPrefixSuffixHeader
	{
		/// <summary>
		/// Property types exposed through VirtualPropertiesPartialCollection; Condition is included
		/// here, unlike in the group header.
		/// </summary>
		HashSet<PropType> props = new HashSet<PropType>()
			{
				PropType.LogicUnit,
				PropType.LogicLevel,
				PropType.Variable,
				PropType.ExecuteOn,
				PropType.Condition
			};

		public LogicVariableHeader(Task task) : base(task)
		{
		}

		public override LogicHeaderType Logic_GetLogicHeaderType
		{
			get
			{
				return LogicHeaderType.Variable;
			}
		}

		public override String ObjectType
		{
			get
			{
                return Studio.Properties.Resources.Variable_s;
			}
		}

		public override bool Filter(object obj, PropType propType)
		{
			if (propType == PropType.Variable)
			{
				// Variable is routed to the string overload under the name "MgVarVeeName".
				return Filter(obj, "MgVarVeeName");
			}

			return base.Filter(obj, propType);
		}

		public override bool Filter(object element, string propertyName)
		{
			if (propertyName == "MgVarVeeName" || propertyName == "Literal")
			{
				// Items that come from logic are dropped before the task and attribute checks run.
				if (element is DisplayedVariableItem && !(element as DisplayedVariableItem).IsFromLogic)
				{
					return IsValidVariableItem(element as DisplayedVariableItem);
				}
				else if (element is VariableItemsContainer)
				{
					return IsValidVariableItemsContainer(element as VariableItemsContainer);
				}
				// For these names, any other kind of object is rejected.
				return false;
			}

			// Other property names fall back to the prefix/suffix base filter.
			return base.Filter(element, propertyName);
		}

		public override ValidationRulesSet CreateValidationRulesSet()
		{
			return new LogicVariableHeaderValidationRulesSet(this);
		}

		public string VeeDesc
		{
			get
			{
				return Break.Reference.Description;
			}
		}

		[PropertyUsedInHashCode]
		public MgVar MgVarVeeName
		{
			get
			{
				return Break.Reference;
			}
		}

		public int FirstParameterFieldIsn
		{
			get
			{
				return GetFieldIsnByParameter(1);
            }
		}

		public int SecondParameterFieldIsn
		{
			get
			{
				return GetFieldIsnByParameter(2);
            }
		}

        bool IsValidVariableItem(DisplayedVariableItem displayedVariableItem)
		{
			bool isValid = false;
			// Only the exact BLOB attribute is excluded here, where the group header excludes any
			// blob type.
			if (Task.TaskId == displayedVariableItem.Task.TaskId &&
				displayedVariableItem.Attribute != StorageAttributeType.BLOB)
			{
				isValid = true;
			}
			return isValid;
		}

		int GetFieldIsnByParameter(int paramCount)
		{
			// Only lines whose HeaderIsn equals this header's BreakIsn are scanned, in collection
			// order.
			var linesInHeader = Task.Logic.DataElementCollection.Items.Where(x => x.HeaderIsn == BreakIsn);
			int paramIndex = 0;
			foreach (ITableElement line in linesInHeader)
			{
				Flw flw = ((TaskLine)line).Flw;

				if (flw.IsOprSelectFld)
				{
					// Each field-selection line's variable is found by its ObjectIsn. vee.Fld is
					// treated as one-based, so a Fld of 3 reads index 2 of FldCollection.
					Vee vee = (Vee)Task.veeCollection.ByIsn(flw.ObjectIsn);
					Studio.DataSource.Fld fld = (Studio.DataSource.Fld)Task.VirtualDBH.FldCollection[(vee.Fld - 1)];

					if (vee.isparameter)
						paramIndex++;
					// Take lines A (parameter), B (not) and C (parameter) with paramCount 2. A
					// raises the count to 1, B leaves it at 1, and C raises it to 2, so C's field
					// Isn is returned.
					if (paramIndex == paramCount)
						return fld.Isn;
				}
            }
			
			// Returned when the header has fewer parameter lines than requested.
			return 0;
        }

		bool IsValidVariableItemsContainer(VariableItemsContainer variableItemsContainer)
		{
			bool isValid = true;
			// The container must belong to this same Task object, compared by reference.
			if (Task != variableItemsContainer.Task)
			{
				isValid = false;
			}
			return isValid;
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
					propertyFactory = new LogicVariableHeaderPropertyFactory(this);
				}

				return propertyFactory;
			}
		}

		/// <summary>
		/// Converts from DLL element.
		/// </summary>
		/// <param name="dllElement">The dll element.</param>
		protected override void ConvertFromDllElement(TASK_LINE_INFO dllElement)
		{
			base.ConvertFromDllElement(dllElement);

			RegisterValueSetterCallback(x => ((LogicVariableHeader)x).MgVarVeeName);

		}
	}

	class LogicVariableHeaderPropertyFactory : TaskLinePropertyFactory		
	{
		public LogicVariableHeaderPropertyFactory(TaskLine line)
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
				ValueConverter = new Studio.Utils.EnumToStringConverter(typeof(BrkLevel))
			};

			propertyDescriptions[PropType.LogicLevel] = new PropertyDescription
			{
				ValuePropertyName = "DataObject.Type",
			};

			propertyDescriptions[PropType.Variable] = new PropertyDescription
			{
				ValuePropertyName = "MgVarVeeName.ReferencedElementKey",
			};

			propertyDescriptions[PropType.ExecuteOn] = new PropertyDescription
			{
				ValuePropertyName = "DataObject.ExecOn",
			};

			// Condition pairs a true/false value with a referenced expression key, as in the
			// control header.
			propertyDescriptions[PropType.Condition] = new PropertyDescription
			{
				ValuePropertyName = "ConditionExpression.TrueFalse",
				ExpressionPropertyName = "ConditionExpression.Expression.ReferencedElementKey"
			};

		}
	}
}
