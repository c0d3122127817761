/*
 * The player's mastery record for one item, kept as a thin view over a UserItemMasteryMessage, so
 * reads and writes of level and progress go straight to the message's fields. It is built either
 * around an existing context message or around a new message at level 0 and progress 0 for the
 * given id. LoadFromProtobufMessage rebinds the view to another message.
 */
using System;
using Belsavel.Core;

namespace Belsavel.Game.Mastery
{
	[System.Serializable]
	class UserItemMastery : IUserItemMastery
	{ 
		UserItemMasteryMessage _protobufMessage;
		
		public UserItemMastery (int itemId)
		{
			var protobufMessage = new UserItemMasteryMessage (itemId);
			LoadFromProtobufMessage (protobufMessage);
		}
		
		public UserItemMastery (UserItemMasteryMessage userItemMasteryMessage)
		{
			LoadFromProtobufMessage (userItemMasteryMessage);
		}
		
		// IUserItemMastery
		
		public int MasteryLevel {
			get {
				return _protobufMessage.masteryLevel;
			}
			set {
				_protobufMessage.masteryLevel = value;
			}
		}

		public int MasteryProgress {
			get {
				return _protobufMessage.masteryProgress;
			}
			set {
				_protobufMessage.masteryProgress = value;
			}
		}

		public void LoadFromProtobufMessage (UserItemMasteryMessage protobufMessage)
		{
			_protobufMessage = protobufMessage;
		}
	}
}
