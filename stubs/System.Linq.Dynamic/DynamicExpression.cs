// Stand-in for the original System.Linq.Dynamic library: DynamicExpression.Parse as the receipt
// template builders (015, 063) call it, handed on to System.Linq.Dynamic.Core's parser.
using System.Linq.Dynamic.Core;
using System.Linq.Expressions;

namespace System.Linq.Dynamic
{
    public static class DynamicExpression
    {
        /// <summary>
        /// Parses an expression that uses no parameters, such as "2 * 1.5m" or "\"a\" + \"b\"";
        /// resultType, when given, is the type the expression must have.
        /// </summary>
        public static Expression Parse(Type resultType, string expression, params object[] values)
        {
            return DynamicExpressionParser.ParseLambda(new ParameterExpression[0], resultType, expression, values ?? new object[0]).Body;
        }
    }
}
