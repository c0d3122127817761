/*
 * Receives a request's outcome, success or error, each with the request and its ResponseMessage.
 */
namespace Belsavel.Core.API
{
    public interface IAPIRequestObserver
    {
        void OnAPIRequestSuccess(IAPIRequest request, ResponseMessage response);
        void OnAPIRequestError(IAPIRequest request, ResponseMessage response);
    }
}
