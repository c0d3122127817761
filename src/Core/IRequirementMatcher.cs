/*
 * Checks a requirement on its own or against a given IMatchable.
 */
namespace Belsavel.Core
{
    public interface IRequirementMatcher
    {
        bool Matches();

        bool Matches(IMatchable matchable);
    }
}
