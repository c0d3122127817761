/*
 * Reports an integer error code through ErrorCode.
 */
namespace Belsavel.ErrorHandling
{
    public interface IErrorTracker
    {
        int ErrorCode();
    }
}
