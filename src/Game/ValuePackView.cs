/*
 * The value-pack dialog view. Configure fills the price labels from the ValuePack singleton. When
 * the show animation begins, the controller builds the item cells in the parts container. The buy
 * button forwards to the controller.
 */
namespace Belsavel.Game
{
    using Belsavel.Core;
    using Belsavel.UI;
    using UnityEngine;

    public class ValuePackView : MonoBehaviour, IConfigurable<ValuePackViewController>, IViewEventSubscriber, IViewShowBeginSubscriber
    {
        [SerializeField]
        private FontController _dialogHeader;
        [SerializeField]
        private FontController _discountPercentageLabel;
        [SerializeField]
        private FontController _discountedPriceLabel;
        [SerializeField]
        private FontController _originalPriceLabel;
        [SerializeField]
        private RectTransform _partsContainer;
        [SerializeField]
        private FontController _savingAmountLabel;
        private ValuePackViewController _controller;

        /// <summary>
        /// Registers for show and hide events. The registration is undone in OnDestroy.
        /// </summary>
        private void Awake()
        {
            this.GetOrAddComponent<ViewShowHideHelper>().Subscribe(this);
        }

        private void OnDestroy()
        {
            base.GetComponent<ViewShowHideHelper>().Unsubscribe(this);
        }

        /// <summary>
        /// Labels reflect the singleton's values at the moment of this call and are not refreshed
        /// later. The percent sign is appended to the raw discount number.
        /// </summary>
        public void Configure(ValuePackViewController controller)
        {
            this._controller = controller;
            this._discountPercentageLabel.text = Singleton<ValuePack>.Instance.DiscountPercent.ToString() + "%";
            this._originalPriceLabel.text = Singleton<ValuePack>.Instance.OriginalPrice;
            this._discountedPriceLabel.text = Singleton<ValuePack>.Instance.DiscountedPrice;
            this._savingAmountLabel.text = string.Format(AppSharedStrings.ValuePackPurchaseSaveAmountLabel, Singleton<ValuePack>.Instance.SavingAmountPrice);
        }

        /// <summary>
        /// Item cells are built only when showing begins, so Configure must have supplied the
        /// controller first.
        /// </summary>
        public void OnViewShowBegin(GameObject view)
        {
            this._controller.InitializeItemViews(this._partsContainer);
        }

        public void OnBuyButtonPressed()
        {
            this._controller.BuyValuePack();
        }
    }
}
