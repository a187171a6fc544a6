/*
 * Returns the member that a lambda such as x => x.Name refers to. It first unwraps a conversion
 * node, as in x => (object)x.Id, so selectors over value-type members work. Any other body shape
 * throws InvalidCastException.
 */
using System.Linq.Expressions;
using System.Reflection;

namespace TorriMex.Common.Utils
{
    public static class ExpressionExtensions
    {
        public static MemberInfo GetMemberInfo(this Expression expression)
        {
            var lambda = (LambdaExpression)expression;

            MemberExpression memberExpression;
            if (lambda.Body is UnaryExpression)
            {
                var unaryExpression = (UnaryExpression)lambda.Body;
                memberExpression = (MemberExpression)unaryExpression.Operand;
            }
            else
            {
                memberExpression = (MemberExpression)lambda.Body;
            }

            return memberExpression.Member;
        }
    }
}
