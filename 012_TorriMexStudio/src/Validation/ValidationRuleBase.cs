/*
 * Shared base for validation rules. Each rule is bound to a property list container and a property
 * type. Subclasses supply Validate for a value being entered and CheckerValidate for checking
 * stored state. The helpers build errors and common checks, so every subclass reports through
 * message codes in the same way.
 */
using System;
using System.Collections.Generic;
using TorriMex.Common.Utils;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Expressions;
using TorriMex.Studio.Program.Variables;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Validation
{
	public abstract class ValidationRuleBase : IValidationRule
	{
		internal static readonly int MaxParameters = 30;

		private PropType propType;
		public PropType PropType
		{
			get { return propType; }
			set { propType = value; }
		}

		private IPropertyListContainer dataElement;

		public IPropertyListContainer DataElement
		{
			get { return dataElement; }
			set { dataElement = value; }
		}

		public MagicPropList PropList
		{
			get { return DataElement.PropList; }
		}

		/// <summary>
		/// An empty list returns a fixed placeholder text. Otherwise the items are joined with ", "
		/// and the localized conjunction, which is trimmed, lowercased and padded with spaces, and
		/// each item is shown by its localized description.
		/// </summary>
		public static string GetTypesString<T>(List<T> types, Conjunction conjunction = Conjunction.And)
		{
			if (types.Count == 0)
			{
				return "<List is empty>";
			}
			var conjunctionString = " " + Localization.GetLocalizedDescription(conjunction).Trim().ToLower() + " ";
			return types.ToStringEx(", ", conjunctionString, val => Localization.GetLocalizedDescription(val));
		}

		protected ValidationError CreateError(StudioDllWrapper.MESSAGE_CODE code, params object[] parameters)
		{
			return new ValidationError(code, parameters);
		}

		protected void AddErrorToValidationResult(ValidationResult validationResult, StudioDllWrapper.MESSAGE_CODE code, params object[] parameters)
		{
			validationResult.AddError(CreateError(code, parameters));
		}

		/// <summary>
		/// Both bounds are inclusive: with 1 and 30, the values 1 and 30 pass, and 31 gets an
		/// out-of-range error carrying 1 and 30.
		/// </summary>
		protected ValidationResult CheckInRange(long checkValue, int fromValue, int toValue)
		{
			ValidationResult validationResult = new ValidationResult();

			if (checkValue < fromValue || checkValue > toValue)
			{
				validationResult.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.ErrorOutOfRange, fromValue, toValue));
			}
			return validationResult;
		}

		/// <summary>
		/// Null or blank text passes with displayIndex 0. Text that does not parse as an int gets a
		/// numeric type error and also leaves displayIndex at 0. The value must be a string or
		/// null, since it is cast.
		/// </summary>
		protected ValidationResult TryParseInt(object value, out int displayIndex)
		{
			ValidationResult validationResult = new ValidationResult();

			displayIndex = 0;
			if (!string.IsNullOrWhiteSpace((string)value) 
				&& !int.TryParse((string)value, out displayIndex))
			{
				validationResult.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.ErrorInvalidtype, Properties.Resources.Numeric_s));
			}
			return validationResult;
		}

		public abstract ValidationResult Validate(object value);
		public abstract ValidationResult CheckerValidate();
	}
}
