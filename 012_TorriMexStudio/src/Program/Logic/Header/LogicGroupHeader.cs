/*
 * Defines the logic header for group-level logic units, which refer to a variable through the
 * Break's Reference. The header exposes four property types, whose binding paths come from
 * LogicGroupHeaderPropertyFactory, created lazily by the PropertyFactory getter. The two Filter
 * overloads work together: the PropType overload maps Variable to the string names "Literal" or
 * "VeeName", depending on the object's type. The string overload then accepts only variable items
 * and containers that belong to this header's task.
 */
using com.torrimex.util;
using System;
using System.Collections.Generic;
using System.Linq;
using TorriMex.Studio.Program.DisplayForms;
using TorriMex.Studio.Program.Logic;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Program.Variables;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;
using System.Windows;
using System.Linq.Expressions;
using TorriMex.Studio.Program.Logic.Header;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic;


namespace TorriMex.Studio.Program.Logic.Header
{
	class LogicGroupHeader : LogicPrefixSuffixHeader
	{
		/// <summary>
		/// Property types handed to the base class through VirtualPropertiesPartialCollection.
		/// </summary>
		HashSet<PropType> props = new HashSet<PropType>()
			{
				PropType.LogicUnit,
				PropType.LogicLevel,
				PropType.Variable,
				PropType.ExecuteOn,
			};

        public LogicGroupHeader(Task task) : base(task)
        {
        }

        public override LogicHeaderType Logic_GetLogicHeaderType
        {
            get
            {
                return LogicHeaderType.Group;
            }
        }

		public override String ObjectType
		{
            get
            {
                return Studio.Properties.Resources.Group_s;
            }
		}
        protected override HashSet<PropType> VirtualPropertiesPartialCollection
        {
            get
            {
                return props;
            }
        }

		public override PropertyWithBindingFactory PropertyFactory
		{
			get
			{
				if (propertyFactory == null)
				{
					propertyFactory = new LogicGroupHeaderPropertyFactory(this);
				}

				return propertyFactory;
			}
		}

		[PropertyUsedInHashCode] 
		public MgVar MgVarVeeName
		{
			get
			{
				// The variable the group refers to. The PropertyUsedInHashCode attribute marks it
				// for the hash-code calculation.
				return Break.Reference;
			}
		}

		public override bool Filter(object o, string propertyName)
		{
			if (propertyName == "Literal" || propertyName == "VeeName")
			{
				if (o is DisplayedVariableItem)
					return IsValidVariableItem(o as DisplayedVariableItem);
				if (o is VariableItemsContainer)
					return IsValidVariableItemsContainer(o as VariableItemsContainer);
				// For the variable property names, anything other than a variable item or a
				// container is rejected.
				return false;
			}
				
			return true;
		}

        public bool IsValidVariableItem(DisplayedVariableItem displayedVariableItem)
		{
			bool isValid = false;
            // Tasks are matched by TaskId here. Within the same task, any blob-type attribute
            // makes the item invalid.
            if (Task.TaskId == displayedVariableItem.Task.TaskId)
            {
	            isValid = !displayedVariableItem.Attribute.IsTypeOfBlob();
            }
            return isValid;
		}

		public bool IsValidVariableItemsContainer(VariableItemsContainer variableItemsContainer)
		{
			bool isValid = true;
            // Here tasks are compared as objects with !=, not by TaskId as in IsValidVariableItem.
            if (Task != variableItemsContainer.Task)
            {
                isValid = false;
            }
            return isValid;
		}

		public override bool Filter(object obj, PropType propType)
		{
			// Translates the Variable property type into the string names understood by the other
			// overload. Every other case goes to the base filter.
			if (propType == PropType.Variable && obj is DisplayedVariableItem)
				return Filter(obj, "Literal");
			else if (propType == PropType.Variable && obj is VariableItemsContainer)
				return Filter(obj, "VeeName");
			
			return base.Filter(obj, propType);
		}

		/// <summary>
		/// Converts from DLL element.
		/// </summary>
		/// <param name="dllElement">The dll element.</param>
		protected override void ConvertFromDllElement(Bridge.StudioDllWrapper.TASK_LINE_INFO dllElement)
		{
			base.ConvertFromDllElement(dllElement);

			// Registered after the base conversion; the callback selects MgVarVeeName as the value
			// for this header.
			RegisterValueSetterCallback(x => ((LogicGroupHeader)x).MgVarVeeName);
		}

		public override ValidationRulesSet CreateValidationRulesSet()
		{
			return new LogicGroupHeaderValidationRulesSet(this);
		}
	}
}
