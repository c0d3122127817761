namespace Belsavel.Core.AppConstants
{
	/// <summary>
	/// The shared constants of the game context, from the message that carries them.
	/// </summary>
	public class SharedConstants : Singleton<SharedConstants>
	{
		private SharedConstantsMessage _message = new SharedConstantsMessage();

		public string HelpUrl
		{
			get { return _message.helpUrl; }
		}

		public void Load(SharedConstantsMessage message)
		{
			_message = message ?? new SharedConstantsMessage();
		}
	}
}
