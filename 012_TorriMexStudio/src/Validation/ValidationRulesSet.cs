/*
 * Holds the rules that apply to one validatable object, grouped by validation id in a dictionary.
 * If the object is a property list container with a property list and defaults are wanted, the
 * constructor registers rules for its model properties. These are an expression rule for
 * properties that take an expression, a reference rule for public object properties, and a model
 * type rule. Subclasses add more through the AddValidationRule overloads, and Validator reads the
 * set through TryGetValue and enumeration.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using TorriMex.Common.Utils;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Project;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Program.DataView.Operation;
using TorriMex.Studio.Program.Expressions;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Validation.DataValidation;
using TorriMex.Studio.Validation.PropertiesValidation;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules;

namespace TorriMex.Studio.Validation
{
	public class ValidationRulesSet : IEnumerable<KeyValuePair<IValidationId, List<IValidationRule>>>
	{
		public IValidatable Container { get; private set; }
		public IPropertyListContainer PropertyListContainer { get; private set; }

		/// <summary>
		/// Lookups rely on the ids' Equals and GetHashCode; a DataValidationId matches by Name
		/// alone.
		/// </summary>
		private Dictionary<IValidationId, List<IValidationRule>> validationsRulesDictionary = new Dictionary<IValidationId, List<IValidationRule>>();

		public ValidationRulesSet(IValidatable container, bool addDefaultPropertyValidationRules = true)
		{
			Container = container;
			PropertyListContainer = container as IPropertyListContainer;
			if (PropertyListContainer != null && PropertyListContainer.PropList != null && addDefaultPropertyValidationRules)
			{
				AddDefaultPropertyValidationRules(PropertyListContainer);
			}
		}

		private void AddDefaultPropertyValidationRules(IPropertyListContainer propListContainer)
		{
			PropertiesViewModel propertiesViewModel = propListContainer.PropertiesViewModel;
			if (propListContainer.PropList != null)
			{
				foreach (PropType propType in propListContainer.PropList.ModelProps)
				{
					// Expression rules go under the expression-form key. The Data property gets no
					// generic expression rule unless it is one of the variable-assignable cases.
					if (propertiesViewModel.PropertyHasExpression(propType))
					{
						if (IsVariableAssignableFromExpression(propType))
						{
							AddValidationRule(propType, new VariableExpressionValidationRule(), true);
						}
						else if (propType != PropType.Data)
						{
							AddValidationRule(propType, new ExpressionAttributeValidationRule(), true);
						}
					}
					// This check runs whatever the expression branch decided, so one property can
					// get both an expression rule and a reference rule under different keys.
					if (propertiesViewModel.GetPropertyDataType(propType) == DataTypes.PublicObject)
					{
						AddValidationRule(propType, new ComponentElementReferenceValidationRule(propListContainer), false);
					}
				}
				// The DataElement set here is overwritten by AddValidationRule with Container,
				// which is the same object on this path.
				AddValidationRule(TorriMex.Studio.Property.PropType.Model, new ModelTypeValidationRule() { DataElement = propListContainer }, false);
			}
		}

		public bool TryGetValue(IValidationId key, out List<IValidationRule> value)
		{
			return validationsRulesDictionary.TryGetValue(key, out value);
		}

		/// <summary>
		/// Container must implement IPropertyListContainer, or the cast throws. The rule is bound
		/// to the container and property before it is stored under a key built from the property
		/// and the expression flag.
		/// </summary>
		protected void AddValidationRule(PropType propType, ValidationRuleBase validationRule, bool forExpression = false)
		{
			PropertyValidationId key = new PropertyValidationId() { PropType = propType, IsForExpression = forExpression };
			validationRule.DataElement = (IPropertyListContainer)Container;
			validationRule.PropType = propType;
			AddValidationRule(key, validationRule);
		}

		/// <summary>
		/// Rules are kept in the order they are registered, and duplicates are allowed. The order
		/// matters because Validator stops at the first failing rule for a single id. Rules added
		/// through this overload keep whatever DataElement and PropType they already have.
		/// </summary>
		protected void AddValidationRule(IValidationId key, ValidationRuleBase validation)
		{
			if (!validationsRulesDictionary.ContainsKey(key))
			{
				validationsRulesDictionary[key] = new List<IValidationRule>();
			}
			validationsRulesDictionary[key].Add(validation);
		}

		protected void AddValidationRule(Expression<Func<object, object>> expression, ValidationRuleBase validation)
		{
			AddValidationRule(new DataValidationId(expression), validation);
		}

		/// <summary>
		/// The typed form of the expression overload: x =&gt; x.Name names the data field of a T.
		/// </summary>
		protected void AddValidationRule<T>(Expression<Func<T, object>> expression, ValidationRuleBase validation)
		{
			var propertyInfo = LambdaExpressionsUtils.GetPropertyReflectionHelper<T>().GetPropertyInfo(expression);
			AddValidationRule(new DataValidationId(ProjectManager.ElementReferenceTranslator.ComputeKeyProperty(propertyInfo.PropertyType, propertyInfo.Name)), validation);
		}

		/// <summary>
		/// For each key in the other set, its list replaces this set's list instead of being
		/// merged, and both sets then share the same list instance.
		/// </summary>
		public void AddValidationRulesSet(ValidationRulesSet validationRulesSet)
		{
			foreach (var item in validationRulesSet.validationsRulesDictionary)
			{
				validationsRulesDictionary[item.Key] = item.Value;
			}
		}

		/// <summary>
		/// Only three cases count: LogicUpdateOperation with UpdateWith, LogicEvaluateOperation
		/// with Evaluate, and DataViewVariableOperation with Init, LocateFrom or LocateTo. These
		/// get VariableExpressionValidationRule instead of the generic expression rule.
		/// </summary>
		private bool IsVariableAssignableFromExpression(PropType propType)
		{
			bool isVariableAssignableFromExpression = false;
			if (PropertyListContainer is LogicUpdateOperation && propType == PropType.UpdateWith)
			{
				isVariableAssignableFromExpression = true;
			}
			else if (PropertyListContainer is LogicEvaluateOperation && propType == PropType.Evaluate)
			{
				isVariableAssignableFromExpression = true;
			}
			else if (PropertyListContainer is DataViewVariableOperation)
			{
				if (propType == PropType.Init || propType == PropType.LocateFrom || propType == PropType.LocateTo)
				{
					isVariableAssignableFromExpression = true;
				}
			}
			return isVariableAssignableFromExpression;
		}

		public IEnumerator<KeyValuePair<IValidationId, List<IValidationRule>>> GetEnumerator()
		{
			return validationsRulesDictionary.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return validationsRulesDictionary.GetEnumerator();
		}
	}
}
