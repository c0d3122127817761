/*
 * Fills one value-pack cell with the item's image, its amount and its name.
 */
namespace Belsavel.Game
{
    using Belsavel.Core;
    using Belsavel.UI;
    using UnityEngine;
    using UnityEngine.UI;

    public class ValuePackItemView : MonoBehaviour, IConfigurable<IValuePackItem>
    {
        [SerializeField]
        private Image _itemImage;
        [SerializeField]
        private FontController _itemAmount;
        [SerializeField]
        private FontController _itemName;

        public void Configure(IValuePackItem packItem)
        {
            this._itemImage.AsyncLoadSprite(packItem.Image);
            // An amount of 3 displays as "x3".
            this._itemAmount.text = string.Format("x{0}", packItem.Amount.ToString());
            this._itemName.text = packItem.Name;
        }
    }
}
