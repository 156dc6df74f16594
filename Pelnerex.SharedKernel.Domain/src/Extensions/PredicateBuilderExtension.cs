using System;
using System.Linq.Expressions;

namespace Pelnerex.SharedKernel.Domain.Extensions
{
    /// <summary>
    /// Builds OR filters from a false seed. The second filter is rebound to the first one's
    /// parameter, so the result stays a plain expression a query provider can translate.
    /// </summary>
    public static class PredicateBuilderExtension
    {
        public static Expression<Func<T, bool>> InitOr<T>() => x => false;

        public static Expression<Func<T, bool>> Or<T>(this Expression<Func<T, bool>> left, Expression<Func<T, bool>> right)
        {
            var parameter = left.Parameters[0];
            var body = new RebindParameter(right.Parameters[0], parameter).Visit(right.Body);

            return Expression.Lambda<Func<T, bool>>(Expression.OrElse(left.Body, body), parameter);
        }

        private class RebindParameter : ExpressionVisitor
        {
            private readonly ParameterExpression _from;
            private readonly ParameterExpression _to;

            public RebindParameter(ParameterExpression from, ParameterExpression to)
            {
                _from = from;
                _to = to;
            }

            protected override Expression VisitParameter(ParameterExpression node) => node == _from ? _to : node;
        }
    }
}
