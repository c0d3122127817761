/*
 * Game-context model over a protobuf message that holds the fast-simulation timestamp and the base
 * user info. Social points are not stored in the message. They are read from and written to board
 * storage under the item ID configured in AppConstants. The setter turns a new total into a store
 * or unstore of the difference and then raises a static change event.
 */
using Belsavel.CellBoard;
using Belsavel.Core.GameContext;
using Belsavel.Core;
using System;
using ProtoBuf;
using UnityEngine;


namespace Belsavel.Game
{
	
	public class AppUserInfo : GameContextModel<AppUserInfoMessage, AppUserInfo>
	{

		public AppUserInfo() : base() {}

		/// <summary>
		/// Starts with an empty delegate, so it can be invoked without a null check even when
		/// nothing is subscribed.
		/// </summary>
		public static event Action OnAppUserInfoChanged = () => {};

		public long LastFastSimulationTime {
			get {
				return Data.lastFastSimulationTime;
			}
			set {
				Data.lastFastSimulationTime = value;
			}
		}

		public Belsavel.Core.GameContext.UserInfoMessage UserInfo {
			get {
				return Data.UserInfo;
			}
		}
		
		public int SocialPoint {
			get {
				return BoardStorageManager.Instance.GetNumberInStorage(Singleton<AppConstants>.Instance.SocialPointsItemId);
			}

			set {
				int socialPointsItemId	= Singleton<AppConstants>.Instance.SocialPointsItemId;

				int currentSocialPoints 	= BoardStorageManager.Instance.GetNumberInStorage(socialPointsItemId);
				// Example: with 10 stored, setting 7 gives −3 and unstores 3; setting 15 gives +5
				// and stores 5.
				int socialPointChange		= value - currentSocialPoints;

				// An unchanged total touches no storage and raises no event.
				if (socialPointChange == 0)
				{
					return;
				}

				if (socialPointChange < 0)
				{
					BoardStorageManager.Instance.UnstoreItem(socialPointsItemId, Mathf.Abs(socialPointChange));
				}
				else
				{
					BoardStorageManager.Instance.StoreBoardItem(socialPointsItemId, socialPointChange, false);
				}

				OnAppUserInfoChanged();
			}
		}
	}

	[ProtoContract, Serializable]
	public class AppUserInfoMessage : Belsavel.Core.Protobuf.ProtobufMessage, IUserInfoMessage
	{
		/// <summary>
		/// Protobuf field numbers 1 and 2 identify the fields in serialized data, so renumbering
		/// them breaks reading existing messages.
		/// </summary>
		[ProtoMember(1, Name="baseUserInfoMessage")]
		private Belsavel.Core.GameContext.UserInfoMessage _baseUserInfoMessage;

		[ProtoMember(2)]
		public long	lastFastSimulationTime					= 0;

		public AppUserInfoMessage()				: base() {}
		
		public Belsavel.Core.GameContext.UserInfoMessage UserInfo {
			get {
				return _baseUserInfoMessage;
			}
		}
	}
}
