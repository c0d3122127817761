/*
 * Displays one required part: its image, a completed marker when no more are needed, and either a
 * locked panel with the minimum level or a normal panel with a quantity label.
 */
using UnityEngine;
using UnityEngine.UI;
using Belsavel.Core;
using Belsavel.UI;
using Belsavel.Items;

namespace Belsavel.Game {
    public class PartsNeededItemViewConfig 
	{
		public bool isLocked;
		public bool needsParts;
		public bool showAmountOwned;
		public int amountNeeded;
		public int amountOwned;
		public int minLevel;
		public string imageName;
	}

    public class PartsNeededItemView : MonoBehaviour, IConfigurable<PartsNeededItemViewConfig>
    {
        #region Public Methods
        public void Configure(PartsNeededItemViewConfig config)
        {
			_itemImage.AsyncLoadSprite(config.imageName);
			
			_completedImage.gameObject.SetActive(!config.needsParts);
			_lockedContainer.gameObject.SetActive(config.isLocked);
			_normalContainer.gameObject.SetActive(!config.isLocked);
			
			// With showAmountOwned set, the localized PARTS:QUANTITY_NEEDED entry receives owned
			// then needed, for example 3 and 5. Otherwise the label is just the needed count, such
			// as "5".
			if (config.showAmountOwned) {
				_quantityLabel.text = Singleton<AppStrings>.Instance.StringForKey("PARTS:QUANTITY_NEEDED",
				                                       config.amountOwned, config.amountNeeded);
			} else {
				_quantityLabel.text = config.amountNeeded.ToString();
			}
			
			// The locked label is rewritten only while the part is locked; when unlocked, it keeps
			// its earlier text.
			if (config.isLocked)
			{
				_lockedLabel.text = Singleton<AppStrings>.Instance.StringForKey("PARTS:LOCKED_LEVEL",  config.minLevel); 
			}
        }
        #endregion
		
		#region Private Fields
		[SerializeField] Image _itemImage;
		[SerializeField] FontController _quantityLabel;
		[SerializeField] FontController _lockedLabel;
		[SerializeField] RectTransform _completedImage;
		[SerializeField] RectTransform _lockedContainer;
		[SerializeField] RectTransform _normalContainer;
		#endregion
		
    }
}
