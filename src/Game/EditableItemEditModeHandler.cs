/*
 * Puts the editable item on this game object into edit mode and takes it out again. Entering turns
 * mesh merging off, listens for the cell re-enter message, and adds lift, pulse, rotate and drag
 * components. Leaving removes those components and the listener, turns merging back on, and then
 * either resets the item's position or removes the item, depending on whether it is placed in the
 * world. A tap that reaches this handler while it is not subscribed moves edit mode to the tapped
 * object.
 */
using UnityEngine;
using Belsavel.Core;
using Belsavel.CellBoard;
using Belsavel.GameModes;

namespace Belsavel.Game
{
	public class EditableItemEditModeHandler : MonoBehaviour, IGameModeHandler, IGameModeListener, IGameModeListener<EditableItemEditMode>
	{
		protected IEditableItem _item;
		protected virtual void Awake()
		{
			_item = gameObject.GetComponent<IEditableItem>();
		}

		/// <summary>
		/// Broadcasting before disabling the current mode matters: the item being edited still has
		/// its listener registered, so it commits its position first. Only after that does its
		/// WillLeaveGameMode remove the listener.
		/// </summary>
		protected virtual void EditableItemEditModeOnObjectTapEnded(InputHandling.TappableObject tappableObject)
		{
			// Do nothing if listener is subscribed
			if (IsSubscribed) return;

			Messenger.Broadcast(Messenger.MessageType.CellReenterEditMode);

			GameModeManager.Instance.DisableCurrentGameMode();
			IGameModeListener<EditableItemEditMode>[] modeHandlers = tappableObject.GetComponents<IGameModeListener<EditableItemEditMode>>();
			GameModeManager.Instance.EnableGameMode<EditableItemEditMode>(modeHandlers);
		}

		public virtual void WillEnterGameMode()
		{
			// Disable merge when going into edit mode.
			if (this._item.MeshMergeController != null)
			{
				this._item.MeshMergeController.DisableMerge();
			}

			// This listener is removed again in WillLeaveGameMode, so it is only registered while
			// this item is in edit mode.
			Messenger.AddListener(Messenger.MessageType.CellReenterEditMode, HandleCellReenterEditMode);
		}

		public virtual void DidEnterGameMode()
		{
			// A wall decoration is moved under the board manager's transform while it is being
			// edited.
			if (IsWallDeco)
			{
				// update transform parent
				gameObject.transform.parent = BoardManager.Instance.transform;
			}

			// GetOrAddComponent avoids duplicates if a component is already present;
			// WillLeaveGameMode removes all four.
			gameObject.GetOrAddComponent<CellLiftEffect>();
			gameObject.GetOrAddComponent<CellPulseEffect>();

			gameObject.GetOrAddComponent<RotatableCell>();

			var dragging = gameObject.GetOrAddComponent<InputHandling.DraggableObjectAlongPlane>();
			// Wall decorations may be dragged along both the "Pathfinder" and "Walls" layers,
			// other items along "Pathfinder" only.
			dragging.dragAlongLayerMask = LayerMaskExtensions.NamesToMask(DragAlongLayerMaskNames);

			gameObject.SendMessage("DidEnterCellEditMode", SendMessageOptions.DontRequireReceiver);
		}

		public void WillReenterGameMode()
		{
		}

		public void DidReenterGameMode()
		{
		}

		public virtual void WillLeaveGameMode()
		{
			gameObject.RemoveComponent<CellLiftEffect>();
			gameObject.RemoveComponent<CellPulseEffect>();
			gameObject.RemoveComponent<RotatableCell>();
			gameObject.RemoveComponent<InputHandling.DraggableObjectAlongPlane>();

			Messenger.RemoveListener(Messenger.MessageType.CellReenterEditMode, HandleCellReenterEditMode);

			gameObject.SendMessage("WillLeaveCellEditMode", SendMessageOptions.DontRequireReceiver);
		}

		public virtual void DidLeaveGameMode()
		{
			// Enable merge when leaving edit mode.
			if (this._item.MeshMergeController != null)
			{
				this._item.MeshMergeController.ReenableMerge();
			}

			// An item that is not placed in the world when editing ends is removed rather than
			// repositioned.
			if (_item.IsPlacedInWorld())
			{
				_item.ResetPosition();
			}
			else
			{
				_item.RemoveItem();
			}

			gameObject.SendMessage("DidLeaveCellEditMode", SendMessageOptions.DontRequireReceiver);
		}

        /// <summary>
        /// An flag to indicate if the GameMode listener has been subscribed by the GameMode already.
        /// </summary>
        /// <value><c>true</c> if is subscribed; otherwise, <c>false</c>.</value>
        public bool IsSubscribed { get; set; }

		bool IsWallDeco
		{
			get
			{
				// The item is looked up by id on every read; if nothing is found, the item counts
				// as not a wall decoration.
				var appMessage = Singleton<AppItemList>.Instance.LoadById(_item.ItemId);
				return ((appMessage != null) && (appMessage.IsWallDeco));
			}
		}

		public void AddHandler(GameObject obj)
		{
			// Adds this handler's concrete runtime type, so a subclass adds its own type.
			obj.GetOrAddComponent(this.GetType());
		}

		void HandleCellReenterEditMode()
		{
			_item.CommitPosition();
		}
		
		/// <summary>
		/// Virtual, so a subclass can supply other layer names for dragging.
		/// </summary>
		protected virtual string[] DragAlongLayerMaskNames
		{
			get
			{
				if (IsWallDeco)
				{
					return new[] { "Pathfinder", "Walls" };
				}
				return new[] { "Pathfinder" };
			}
		}
    }
}
