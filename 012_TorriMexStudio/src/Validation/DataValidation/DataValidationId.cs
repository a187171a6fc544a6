/*
 * Identifies a data field for validation by a dotted key name, either given directly or derived
 * from property lambdas through the project's element reference translator. Equality and hashing
 * use only Name, so two ids built separately for the same key find the same rule list in a
 * dictionary.
 */
using System;
using System.Linq.Expressions;
using TorriMex.Common.Utils;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation.DataValidation;

namespace TorriMex.Studio.Validation.DataValidation
{
	public class DataValidationId : IValidationId
	{
		public string Name { get; set; }

		public DataValidationId(string name)
		{
			Name = name;
		}

		public DataValidationId(Expression<Func<object, object>> expression)
		{
			var propertyInfo = LambdaExpressionsUtils.GetPropertyInfo(expression);
			Name = ProjectManager.ElementReferenceTranslator.ComputeKeyProperty(propertyInfo.PropertyType, propertyInfo.Name);
		}

		/// <summary>
		/// Joins the translated key of each lambda with dots, in the order given; for example, keys
		/// A and B give "A.B".
		/// </summary>
		public DataValidationId(params Expression<Func<object, object>>[] expressions)
		{
			foreach (var expression in expressions)
			{
				var propertyInfo = LambdaExpressionsUtils.GetPropertyInfo(expression);
				if (!String.IsNullOrEmpty(Name))
					Name += ".";

				Name += ProjectManager.ElementReferenceTranslator.ComputeKeyProperty(propertyInfo.PropertyType, propertyInfo.Name);
			}
		}

		/// <summary>
		/// The comparison is ordinal and case-sensitive, which matches the hash taken from Name
		/// below.
		/// </summary>
		public override bool Equals(object obj)
		{
			DataValidationId objAsDataValidationId = obj as DataValidationId;
			return objAsDataValidationId != null && Name.Equals(objAsDataValidationId.Name);
		}

		public override int GetHashCode()
		{
			return Name.GetHashCode();
		}

		public override string ToString()
		{
			return "{" + GetType().Name + ": " + Name + "}";
		}
	}
}
