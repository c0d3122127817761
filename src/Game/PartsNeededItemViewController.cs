/*
 * Loads a PartsNeededItemView prefab onto a parent object and fills it from a ConstructablePart,
 * turning the part's unlock state, quantities and item thumbnail into a view config. Present
 * starts an asynchronous load, Refresh can be called again after Part is replaced, and Dismiss
 * destroys the view.
 */
using Belsavel.Core;
using Belsavel.UI;
using Belsavel.Items;
using UnityEngine;

namespace Belsavel.Game {
	public class PartsNeededItemViewController : IPoolableViewController
	{
		#region Public Methods
		public PartsNeededItemViewController(GameObject inParent, ConstructablePart inPart, string prefabName) {
			_parentObject = inParent;
			_part = inPart;
			_prefabName = prefabName;
		}
		#endregion

		public ConstructablePart Part {
			get {return _part;}
			set {_part = value;}
		}
		
		#region IPoolableViewController
		public void Present() {
			ShowView();
		}
		
		private void ShowView() {
			PrefabLoader.InstantiateOnObject(_parentObject,_prefabName, (gameObj) => {
					_view = gameObj.GetComponent<PartsNeededItemView>();
					
					Refresh();
					
					_parentObject.RemoveComponent<PrefabLoader>();
				});
		}
		
		/// <summary>
		/// Needs the view to be loaded first. Until the Present callback runs, _view is null and
		/// this call throws.
		/// </summary>
		public void Refresh() {
			_view.Configure(new PartsNeededItemViewConfig(){
				isLocked = !_part.IsUnlocked,
				minLevel = _part.MinLevel,
				imageName = Thumbnail,
				amountNeeded = AmountNeeded,
				amountOwned = AmountOwned,
				needsParts = NeedsParts,
				showAmountOwned = ShowAmountOwned
				});
		}
		
		public void Dismiss() {
			if (_view != null) {
				MonoBehaviour.Destroy(_view.gameObject);
				_view = null;
			}
		}
		#endregion
		
		#region Private Fields
		private GameObject _parentObject;
		private string _prefabName;
		private ConstructablePart _part;
		
		private PartsNeededItemView _view;
		#endregion
		
		public bool NeedsParts {
			get {return !_part.HasEnoughQuantity;}
		}
		
		public string Thumbnail {
			// Resolves the thumbnail through the item list by part id on every read, rather than
			// taking it from the part itself.
			get {return Singleton<AppItemList>.Instance.LoadById(_part.PartId).CellBoardItem.thumbnail;}
		}
		
		public int AmountNeeded {
			get {return _part.QuantityNeeded;}
		}
		
		public int AmountOwned {
			get {return _part.QuantityTowardProgress;}
		}
		
		public bool ShowAmountOwned {
			// Currency parts hide the owned count, so their label shows only the needed amount.
			get {return !_part.IsCurrency;}
		}
	}
	
	
}
