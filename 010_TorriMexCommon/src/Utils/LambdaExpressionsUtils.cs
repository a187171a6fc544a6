/*
 * Reflection helpers that take a property-access lambda such as x => x.Name and return its
 * PropertyInfo or property name. The static wrappers use one shared helper typed on object, while
 * GetPropertyReflectionHelper gives a helper typed on a chosen owner for type-checked lambdas.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace TorriMex.Common.Utils
{
    public static class LambdaExpressionsUtils
    {
        static private PropertyReflectionHelper<object> propertyHelper = GetPropertyReflectionHelper<object>();

        public static string GetPropertyName(this Expression<Func<object, object>> expression)
        {
            return propertyHelper.GetPropertyName(expression);
        }

        public static PropertyInfo GetPropertyInfo(Expression<Func<object, object>> expression)
        {
            return propertyHelper.GetPropertyInfo(expression);
        }

        public static PropertyReflectionHelper<PropertyOwnerType> GetPropertyReflectionHelper<PropertyOwnerType>()
        {
            return new PropertyReflectionHelper<PropertyOwnerType>();
        }

        public class PropertyReflectionHelper<PropertyOwnerType>
        {
            public string GetPropertyName(Expression<Func<PropertyOwnerType, object>> expression)
            {
                PropertyInfo result = GetPropertyInfo(expression);
                return (result == null)
                            ? null
                            : result.Name;
            }

            public PropertyInfo GetPropertyInfo(Expression<Func<PropertyOwnerType, object>> expression)
            {
                var lambda = (LambdaExpression)expression;

                MemberExpression memberExpression;
                // Value-type properties come wrapped in a Convert node because the lambda returns
                // object, so x => x.Count needs its operand unwrapped.
                if (lambda.Body is UnaryExpression)
                {
                    memberExpression = ((UnaryExpression)lambda.Body).Operand as MemberExpression;
                }
                else
                {
                    memberExpression = lambda.Body as MemberExpression;
                }

                if (memberExpression != null)
                {
                    // Only the outermost member is read, so x => x.A.B gives B; a field or a
                    // method call yields null.
                    return memberExpression.Member as PropertyInfo;
                }

                return null;
            }
        }
    }
}
