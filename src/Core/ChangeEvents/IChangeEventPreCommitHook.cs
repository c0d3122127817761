/*
 * Receives a change event and its version before submit and returns the event to use.
 */
namespace Belsavel.Core.ChangeEvents
{
    public interface IChangeEventPreCommitHook
    {
        IChangeEvent EditChangeEventBeforeSubmit(IChangeEvent eventMessage, uint eventVersion);
    }
}
