/*
 * Shows one ingredient of the chosen recipe as its picture and an owned/needed count. The
 * controller loads the prefab under a parent object and, once the prefab arrives, fills it from
 * storage counts and item data. Refresh can run again whenever Part or storage changes. Dismiss
 * destroys the view.
 */
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.Crafting;
using Belsavel.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Belsavel.Game
{
	/// <summary>
	/// The view that draws one ingredient. It shows the item's picture and the owned/needed count,
	/// and shows a marker once enough is owned.
	/// </summary>
	public class CookingIngredientView : MonoBehaviour, IConfigurable<CookingIngredientViewConfig>
	{
		[SerializeField]
		private Image _image;
		[SerializeField]
		private FontController _quantityLabel;
		[SerializeField]
		private GameObject _enoughImage;

		public void Configure(CookingIngredientViewConfig config)
		{
			_image.AsyncLoadSprite(config.imageName);
			// 3 owned of 5 needed shows "3/5".
			_quantityLabel.text = string.Format("{0}/{1}", config.quantityOwned, config.quantityNeeded);
			// The marker shows when owned is at least needed: "5/5" or "6/5" shows it, "3/5" hides
			// it.
			_enoughImage.SetActive(config.quantityOwned >= config.quantityNeeded);
		}
	}

	/// <summary>
	/// An ingredient of the selected recipe: how many it takes and how many storage holds.
	/// </summary>
	public class CookingIngredientViewController : IPoolableViewController
	{
		private const string kPrefabName = "CookingIngredientView";

		private readonly GameObject _parentObject;
		private CookingIngredientView _view;

		/// <summary>
		/// Holds the parent object and the ingredient. Nothing is drawn until Present is called.
		/// </summary>
		public CookingIngredientViewController(GameObject parentObject, CraftItemMessage part)
		{
			_parentObject = parentObject;
			Part = part;
		}

		/// <summary>
		/// Settable so the controller can switch to another ingredient; call Refresh afterwards to
		/// redraw the view.
		/// </summary>
		public CraftItemMessage Part { get; set; }

		public void Present()
		{
			// The prefab arrives in a callback. Until it does, _view stays null and Refresh does
			// nothing.
			PrefabLoader.InstantiateOnObject(_parentObject, kPrefabName, (GameObject obj) => {
				obj.name = kPrefabName + " " + Part.itemId;
				_view = obj.GetComponent<CookingIngredientView>();
				Refresh();
			});
		}

		public void Refresh()
		{
			if (_view != null)
			{
				// Renames the object as well, so it stays correct if Part has changed since
				// Present.
				_view.name = kPrefabName + " " + Part.itemId;
				_view.Configure(new CookingIngredientViewConfig
				{
					quantityNeeded = Part.quantity,
					quantityOwned = BoardStorageManager.Instance.GetNumberInStorage(Part.itemId),
					imageName = AppItemList.Instance[Part.itemId].CellBoardItem.thumbnail,
					controller = this
				});
			}
		}

		/// <summary>
		/// Clears _view so that a later Refresh or Dismiss does nothing.
		/// </summary>
		public void Dismiss()
		{
			if (_view != null)
			{
				Object.Destroy(_view.gameObject);
				_view = null;
			}
		}
	}
}
