/*
 * Maps a property path and its new value to the id under which validation rules are registered.
 * For containers with a properties view model, it first looks for a rule id bound to the raw path,
 * then retries with the path translated to its key property. If neither matches, it returns a
 * DataValidationId named after the last path tried.
 */
using TorriMex.Common.Utils;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation.DataValidation;
using TorriMex.Studio.Validation.PropertiesValidation;

namespace TorriMex.Studio.Validation
{
	public class ValidationIdProducer
	{
		private readonly IPropertyListContainer container;

		public ValidationIdProducer(IPropertyListContainer container)
		{
			this.container = container;
		}

		private ElementReferenceTranslator ElementReferenceTranslator
		{
			get { return ProjectManager.ElementReferenceTranslator; }
		}

		private PropertyValidationId GetValidationIdForBoundProperty(string propertyName)
		{
			return container.FindPropertyFactoryBoundValidationID(propertyName);
		}

		/// <summary>
		/// Finds the object that owns the last property on the path. When one is found, the path is
		/// rewritten by the translator for that object's type and the new value; otherwise the path
		/// comes back unchanged.
		/// </summary>
		private string ComputePathToKeyProperty(string combinedPath, object newValue)
		{
			object targetObject;
			string propertyName;
			ReflectionUtils.FindLastInvokedProperty(container, combinedPath, out targetObject, out propertyName);
			if (targetObject != null)
			{
				combinedPath = ElementReferenceTranslator.TranslatePath(targetObject.GetType(), combinedPath, propertyName, newValue);
			}
			return combinedPath;
		}

		public IValidationId FindValidationId(string combinedPath, ref object newValue)
		{
			IValidationId result = null;
			// no PV expected anyway for models without PropertiesViewModel
			if (container.PropertiesViewModel != null)
			{
				result = GetValidationIdForBoundProperty(combinedPath);
				if (result == null)
				{
					combinedPath = ComputePathToKeyProperty(combinedPath, newValue);
					result = GetValidationIdForBoundProperty(combinedPath);
				}
			}
			if (result == null)
			{
				result = new DataValidationId(combinedPath) {Name = combinedPath};
			}

			// Only for property ids: the true/false value is replaced by a string through the ref
			// parameter, and the id is marked for the expression form when an expression was set.
			if (newValue is TrueFalseExpression && result is PropertyValidationId)
			{
				((PropertyValidationId) result).IsForExpression = GetTrueFalseExpressionValue(newValue as TrueFalseExpression, out newValue);
			}

			return result;
		}

		/// <summary>
		/// An expression with display index 3 gives "3" and returns true; a plain flag gives its
		/// string form and returns false.
		/// </summary>
		private bool GetTrueFalseExpressionValue(TrueFalseExpression trueFalseExpression, out object newValue)
		{
			if (trueFalseExpression.IsExpression)
			{
				newValue = trueFalseExpression.Expression.DisplayIndex.ToString();
				return true;
			}
			newValue = trueFalseExpression.TrueFalse.ToString();
			return false;
		}
	}
}
