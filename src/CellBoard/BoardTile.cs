using System.Linq;
using Belsavel.Core.ChangeEvents;
using Belsavel.Currency;
using Belsavel.Game;
using Belsavel.Game.ChangeEvents;
using Belsavel.UI;
using UnityEngine;

namespace Belsavel.CellBoard
{
	/// <summary>
	/// One tile of the bakery's wall or floor: the item it is made of, switched to the item picked
	/// in the shop for its price.
	/// </summary>
	public abstract class BoardTile : MonoBehaviour
	{
		public int X { get; private set; }

		public int Y { get; private set; }

		protected abstract bool IsWall { get; }

		private BoardMessage Board
		{
			get { return SharedBoard.Instance.Data; }
		}

		private BoardTileMessage Tile
		{
			get { return Board.tiles.FirstOrDefault(tile => tile.isWall == IsWall && tile.x == X && tile.y == Y); }
		}

		public int ItemId
		{
			get { return Tile != null ? Tile.itemId : (IsWall ? Board.wallItemId : Board.groundItemId); }
		}

		public void Setup(int x, int y)
		{
			X = x;
			Y = y;
			name = (IsWall ? "Wall " : "Ground ") + x + "," + y;
			gameObject.layer = LayerMask.NameToLayer(IsWall ? "Walls" : "Ground");
			transform.localPosition = new Vector3(x, 0f, y);
		}

		/// <summary>
		/// Refused, with the reason, without the currency; a tile already of the item stays.
		/// </summary>
		protected void SwitchTo(int itemId)
		{
			var item = AppItemList.Instance.LoadById(itemId);
			if (itemId == ItemId)
			{
				return;
			}
			if (!CurrencyManager.Instance.SpendCurrency(item.GetCurrencyCost(), item.GetCurrencyType()))
			{
				var reason = item.GetCurrencyType() == CurrencyManager.CurrencyType.CASH ? AppSharedStrings.FailMessageBodyNotEnoughCoins : AppSharedStrings.FailMessageBodyNotEnoughFavor;
				MessageViewController.Present(new MessageViewController(AppSharedStrings.FailMessageTitle, reason), ViewPresentation.Immediate);
				return;
			}
			if (Tile == null)
			{
				Board.tiles.Add(new BoardTileMessage { x = X, y = Y, isWall = IsWall });
			}
			Tile.itemId = itemId;
			ChangeEventController.Instance.AddChangeEvent(new SwitchTileChangeEventMessage(itemId, X, Y, IsWall));
		}
	}
}
