using Belsavel.Core.AppConstants;
using Belsavel.Core.GameContext;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core
{
	/// <summary>
	/// One part of the game context: the message that the server sends under propertyName, read
	/// as Data. The model reads the key once InitGameContextModel has registered it.
	/// </summary>
	public class GameContextModel<TMessage, TSelf> : Singleton<TSelf>, IGameContextModel
		where TMessage : ProtobufMessage, new()
		where TSelf : GameContextModel<TMessage, TSelf>
	{
		/// <summary>
		/// The game context key, by default the model's class name.
		/// </summary>
		public string propertyName = typeof(TSelf).Name;
		/// <summary>
		/// An optional model may be absent from the game context without a warning.
		/// </summary>
		public bool optional;
		public CacheDataType cacheType;

		/// <summary>
		/// Null until the game context has brought the key.
		/// </summary>
		public TMessage Data { get; private set; }

		public virtual bool HasData()
		{
			return Data != null;
		}

		public void InitGameContextModel(GameContextController gcController)
		{
			gcController.RegisterModel(propertyName, optional, LoadData);
		}

		/// <summary>
		/// A message that carries the user's info or the shared constants hands them on.
		/// </summary>
		private object LoadData(byte[] bytes)
		{
			var message = new TMessage();
			message.Deserialize(bytes);
			Data = message;
			var userInfoMessage = message as IUserInfoMessage;
			if (userInfoMessage != null)
			{
				UserInfo.Instance.Load(userInfoMessage.UserInfo);
			}
			var sharedConstants = message as ISharedConstants;
			if (sharedConstants != null)
			{
				SharedConstants.Instance.Load(sharedConstants.SharedConstants);
			}
			return message;
		}
	}
}
