namespace Belsavel.Core.Initialization
{
    /// <summary>
    /// InitializeBeforeLogin is a separate, earlier phase than Initialize; failure is reported
    /// through the status properties.
    /// </summary>
    public interface IInitializable
    {
        string InitializeErrorMessage { get; }

        bool InitializedFailed { get; }

        bool IsInitialized { get; }

        void Initialize();

		/// <summary>
		/// Initialize before making login request. Typically, only a limited
		/// number of services are relevant.
		/// </summary>
        void InitializeBeforeLogin();
    }
}
