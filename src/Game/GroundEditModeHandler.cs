using UnityEngine;
using Belsavel.Core;
using Belsavel.GameModes;
using Belsavel.CameraTools;

namespace Belsavel.Game
{
	public class GroundEditModeHandler : MonoBehaviour, IGameModeHandler, IGameModeListener, IGameModeListener<GroundEditMode>
	{
		System.Diagnostics.Stopwatch _arrowWatch;
		GameObject _arrowUIObject;

		/// <summary>
		/// Shared by all instances and looked up once, on the first Awake.
		/// </summary>
		static LayerMask? _masks;
		LayerMask _prevMasks;

		void Awake()
		{
			if(_masks == null)
			{
				_masks = LayerMask.GetMask("Ground");
			}
		}

		void OnDestroy()
		{
			// The camera mask is set back to the saved value only while it still holds this mode's
			// mask.
			if(CameraController.GetLayerMask() == _masks.Value)
			{
				CameraController.SetLayerMask(_prevMasks);
			}
		}
		
		public void WillEnterGameMode()
		{
		}

		public void DidEnterGameMode()
		{
			// The previous mask is saved so DidLeaveGameMode can restore it; entering twice
			// without leaving would overwrite it with the Ground mask.
			_prevMasks = CameraController.GetLayerMask();
			CameraController.SetLayerMask(_masks.Value);

			gameObject.SendMessage("DidEnterGroundEditMode", SendMessageOptions.DontRequireReceiver);
		}

		public void WillReenterGameMode()
		{
		}

		public void DidReenterGameMode()
		{
		}

		public void WillLeaveGameMode()
		{
			gameObject.SendMessage("WillLeaveGroundEditMode", SendMessageOptions.DontRequireReceiver);
		}

		public void DidLeaveGameMode()
		{
			CameraController.SetLayerMask(_prevMasks);

			gameObject.SendMessage("DidLeaveGroundEditMode", SendMessageOptions.DontRequireReceiver);
		}

        /// <summary>
        /// An flag to indicate if the GameMode listener has been subscribed by the GameMode already.
        /// </summary>
        /// <value><c>true</c> if is subscribed; otherwise, <c>false</c>.</value>
        public bool IsSubscribed { get; set; }
        
        public void AddHandler(GameObject obj)
		{
			obj.GetOrAddComponent(this.GetType());
		}
	}
}
