/*
 * Tests whether an entity of type T meets this criterion.
 */
namespace Belsavel.Core
{
    public interface ICriterion<T>
    {
        bool IsCriterionMet(T entity);
    }
}
