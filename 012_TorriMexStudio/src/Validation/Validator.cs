/*
 * Runs the rules of one ValidationRulesSet. The two single-id methods run the rules for one id in
 * order and stop at the first failure: the first checks a proposed value, the second checks stored
 * state. The container-wide CheckerValidate walks every id in the set and runs every rule without
 * stopping. It tags each failing rule's errors with a navigation path made of the caller's hints
 * plus a hint to the property or field.
 */
using System.Collections.Generic;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Navigation;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Validation.DataValidation;
using TorriMex.Studio.Validation.PropertiesValidation;

namespace TorriMex.Studio.Validation
{
	public class Validator
	{
		private ValidationRulesSet validationRuleSet;

		public Validator(ValidationRulesSet validationRuleSet)
		{
			this.validationRuleSet = validationRuleSet;
		}

		public ValidationResult Validate(IValidationId validationId, object value)
		{
			List<IValidationRule> validationRules;
			ValidationResult validationResult = new ValidationResult();
			if (validationRuleSet.TryGetValue(validationId, out validationRules))
			{
				foreach (IValidationRule validation in validationRules)
				{
					validationResult.Combine(validation.Validate(value));
					// Because Combine ANDs validity, the loop ends after the first rule that
					// reports an error, and later rules are not run.
					if (!validationResult.IsValid)
					{
						break;
					}
				}
			}
			return validationResult;
		}

		public ValidationResult CheckerValidate(IValidationId validationId, object value)
		{
			List<IValidationRule> validationRules;
			ValidationResult validationResult = new ValidationResult();
			if (validationRuleSet.TryGetValue(validationId, out validationRules))
			{
				foreach (IValidationRule validation in validationRules)
				{
					validationResult.Combine(validation.CheckerValidate());
					if (!validationResult.IsValid)
					{
						break;
					}
				}
			}
			return validationResult;
		}

		public ValidationResult CheckerValidate(IPropertyListContainer propListContainer, List<NavigationHintBase> navigationHints)
		{
			ValidationResult validationResult = new ValidationResult();
			// Properties are read from this container's list, while the rules come from the set
			// given at construction.
			MagicPropList propertyList = propListContainer.PropList;

			foreach (KeyValuePair<IValidationId, List<IValidationRule>> pair in validationRuleSet)
			{
				if (pair.Key is PropertyValidationId)
				{
					PropertyValidationId validationId = pair.Key as PropertyValidationId;
					PropType propType = validationId.PropType;
					// Property ids whose property is not in the container's model are skipped
					// entirely.
					if (propertyList.IsPropertyExistsInModel(propType))
					{
						foreach (IValidationRule validation in pair.Value)
						{
							ValidationResult localValidationResult = new ValidationResult();
							if (!propertyList.IsPropertyInherited(propType))
							{
								// HACK HACK HACK:
								// we don't want to check empty properties because some
								// rules (e.g. StartWithBlankRule) introduced errors when value is null
								var value = validationId.IsForExpression 
									? propertyList.GetPropertyExpression(propType) 
									: propertyList.GetPropertyValue(propType);
								if (value != null)
								{
									localValidationResult = validation.Validate(value);
								}
							}
							// An inherited or null value skips Validate and leaves a valid result,
							// so CheckerValidate still runs. Its result replaces the local one,
							// which holds no errors at this point.
							if (localValidationResult.IsValid)
							{
								localValidationResult = validation.CheckerValidate();
							}
							if (!localValidationResult.IsValid)
							{
								// Each failing rule gets its own copy of the path, and all errors
								// of that rule share it.
								List<NavigationHintBase> errorNavigationPath = CreateErrorNavigationPath(navigationHints, new NavigateToPropertyHint(validationId));
								foreach (ValidationError error in localValidationResult.Errors)
								{
									error.NavigationHints = errorNavigationPath;
								}
							}
							validationResult.Combine(localValidationResult);
						}
					}
				}
				else if (pair.Key is DataValidationId)
				{
					// Data ids only get CheckerValidate, with a field hint; ids of any other type
					// are ignored.
					foreach (IValidationRule validation in pair.Value)
					{
						ValidationResult result = validation.CheckerValidate();
						if (!result.IsValid)
						{
							List<NavigationHintBase> errorNavigationPath = CreateErrorNavigationPath(navigationHints, new NavigateToFieldHint(pair.Key));
							foreach (ValidationError error in result.Errors)
							{
								error.NavigationHints = errorNavigationPath;
							}
						}
						validationResult.Combine(result);
					}
				}
			}

			return validationResult;
		}

		/// <summary>
		/// Copies the caller's hints so their list is left unchanged, then appends the new hint
		/// last.
		/// </summary>
		private List<NavigationHintBase> CreateErrorNavigationPath(List<NavigationHintBase> navigationHints, NavigationHintBase hint)
		{
			return new List<NavigationHintBase>(navigationHints) { hint };
		}

		/// <summary>
		/// Builds a data key for each model property that has data and an expression key for each
		/// one that has an expression, so one property can yield two keys.
		/// </summary>
		private IEnumerable<PropertyValidationId> CreateAllValidationKeys(IPropertyListContainer propListContainer)
		{
			List<PropertyValidationId> keys = new List<PropertyValidationId>();
			PropertiesViewModel viewModel = propListContainer.PropertiesViewModel;
			foreach (PropType propType in propListContainer.PropList.ModelProps)
			{
				if (viewModel.PropertyHasData(propType))
				{
					keys.Add(new TorriMex.Studio.Validation.PropertiesValidation.PropertyValidationId() { PropType = propType });
				}

				if (viewModel.PropertyHasExpression(propType))
				{
					keys.Add(new PropertyValidationId() { PropType = propType, IsForExpression = true });
				}
			}
			return keys;
		}
	}


}
