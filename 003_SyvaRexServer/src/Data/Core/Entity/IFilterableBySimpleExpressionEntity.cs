/*
 * Lets an entity supply its own NHibernate SimpleExpression, a single-property criterion, for
 * filtering queries.
 */
using NHibernate.Criterion;

namespace SyvaRex.Server.Data.Core.Entity
{
    /// <summary>
    /// Summary of IFilterableBySimpleExpressionEntity
    /// </summary>
    public interface IFilterableBySimpleExpressionEntity
    {
        SimpleExpression GetSimpleExpressionFilter();
    }
}
