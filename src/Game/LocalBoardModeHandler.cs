/*
 * In local board mode, a tap-and-hold on an object shows a lift arrow. Once the hold has lasted
 * 650 ms, it enables edit mode for the tapped object's listeners and presents the shop view.
 * Ending the tap or starting a drag stops the timing coroutine and removes the arrow, which
 * cancels the lift. Because the arrow prefab is loaded through a callback, _liftPending records
 * whether a lift is still wanted when it arrives. The game mode hooks are empty.
 */
using UnityEngine;
using System.Collections;
using Belsavel.GameModes;

namespace Belsavel.Game
{
	using System.Diagnostics;
    using Belsavel.Core;
    using Belsavel.CellBoard;
    using UnityEngine.EventSystems;
	
	public class LocalBoardModeHandler : MonoBehaviour, IGameModeHandler, IGameModeListener, IGameModeListener<LocalBoardMode>, IBeginDragHandler
	{
		/// <summary>
		/// Polling every 0.01 s means the lift fires at the first check at or after 650 ms, not
		/// exactly at 650 ms.
		/// </summary>
		const int kTapAndHoldLiftDelayMs 		= 650;
		const float kLiftProgressInterval 		= 0.01f; // Seconds

		const string kLiftArrowPrefab = "ItemHoldEditModeView";
		GameObject _arrowUIObject;
		/// <summary>
		/// Set by ShowLiftArrow and cleared by RemoveLiftArrow.
		/// </summary>
		bool _liftPending;
		
		void OnObjectTapHoldStarted(InputHandling.TappableObject tappableObject)
		{
			// Holds are ignored unless local board mode is active.
			if(GameModes.GameMode.IsActive(typeof(LocalBoardMode)) == false) return;

			ShowLiftArrow(() => {
				IGameModeListener<EditableItemEditMode>[] modeHandlers = tappableObject.GetComponents<IGameModeListener<EditableItemEditMode>>();
				GameModeManager.Instance.EnableGameMode<EditableItemEditMode>(modeHandlers);
				
				ShopViewController.Present(new ShopViewController(0, 0, false),
				                           Belsavel.UI.ViewPresentation.Immediate);
			});
		}
		
		void OnObjectTapEnded(InputHandling.TappableObject tappableObject)
		{
			if(GameModes.GameMode.IsActive(typeof(LocalBoardMode)) == false) return;

			// StopAllCoroutines halts every coroutine on this component, including any pending
			// lift check, so the callback never runs.
			StopAllCoroutines();
			RemoveLiftArrow();
		}
		
		/// <summary>
		/// Unlike the tap handlers, a drag cancels the lift without checking the active mode.
		/// </summary>
		public void OnBeginDrag(PointerEventData eventData)
		{
			StopAllCoroutines();
			RemoveLiftArrow();
		}

		public void ShowLiftArrow(System.Action callback)
		{
			// The arrow comes in a callback: one that comes after RemoveLiftArrow, or while an
			// arrow stands, is destroyed at once.
			_liftPending = true;
			PrefabLoader.InstantiateOnObject(this.gameObject, kLiftArrowPrefab, (newObj) => {
				if (_liftPending && _arrowUIObject == null)
				{
					_arrowUIObject = newObj;
				}
				else
				{
					Destroy(newObj);
				}
			});
			// The timer starts at once, whether or not the arrow has loaded yet.
			StartCoroutine(CheckForSuccessfulLift(callback));
		}
		
		IEnumerator CheckForSuccessfulLift(System.Action callback)
		{
			Stopwatch arrowWatch = new Stopwatch();
			arrowWatch.Start();
			
			while(arrowWatch.ElapsedMilliseconds < kTapAndHoldLiftDelayMs)
			{
				yield return new WaitForSeconds(kLiftProgressInterval);
			}
			
			// The lift callback runs first and the arrow is removed afterwards; clearing
			// _liftPending also discards an arrow that loads late.
			callback();
			RemoveLiftArrow();
		}
		
		void RemoveLiftArrow()
		{
			_liftPending = false;
			if(_arrowUIObject != null)
			{
				Destroy(_arrowUIObject);
				_arrowUIObject = null;
			}
		}

		public void WillEnterGameMode()
		{
		}

		public void DidEnterGameMode()
		{
		}

		public void WillReenterGameMode()
		{
		}

		public void DidReenterGameMode()
		{
		}

		public void WillLeaveGameMode()
		{
		}
		
		public void DidLeaveGameMode()
		{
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
