/*
 * Selects the request implementation: HttpWebRequest, the default, or UnityWWW.
 */
namespace Belsavel.Core.API
{
	public enum APIRequestType
	{
		HttpWebRequest, 
		UnityWWW
	}

}
