using System;

namespace Belsavel.UI
{
	/// <summary>
	/// Tells when the server has unlinked the user's Facebook account.
	/// </summary>
	public static class FBLogoutLinker
	{
		public static event Action OnServerFBLogoutSuccess = delegate {};
	}
}
