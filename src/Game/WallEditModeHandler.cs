using UnityEngine;
using Belsavel.GameModes;

namespace Belsavel.Game
{
	using System.Diagnostics;
	using Belsavel.Core;
	using Belsavel.CameraTools;

	public class WallEditModeHandler : MonoBehaviour, IGameModeHandler, IGameModeListener, IGameModeListener<WallEditMode>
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
				_masks = LayerMask.GetMask("Walls");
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
			// without leaving would overwrite it with the Walls mask.
			_prevMasks = CameraController.GetLayerMask();
			CameraController.SetLayerMask(_masks.Value);
			
			gameObject.SendMessage("DidEnterWallEditMode", SendMessageOptions.DontRequireReceiver);
		}

		public void WillReenterGameMode()
		{
		}

		public void DidReenterGameMode()
		{
		}

		public void WillLeaveGameMode()
		{
			// Removes the drag component even though this handler never adds it.
			gameObject.RemoveComponent<InputHandling.DraggableObjectAlongPlane>();
			
			gameObject.SendMessage("WillLeaveWallEditMode", SendMessageOptions.DontRequireReceiver);
		}

		public void DidLeaveGameMode()
		{
			CameraController.SetLayerMask(_prevMasks);
			
			gameObject.SendMessage("DidLeaveWallEditMode", SendMessageOptions.DontRequireReceiver);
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
