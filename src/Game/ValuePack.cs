/*
 * Keeps a cached view of the current value-pack offer from game context data. When the "ValuePack"
 * key updates, it rebuilds the item list and resolves the current and old store products by id. It
 * raises OnValuePackInfoChanged only when the product id differs from the previously cached one.
 * The price properties turn these cached products into display strings.
 */
namespace Belsavel.Game
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Belsavel.CurrencyShop;
    using Belsavel.Core;
    using Belsavel.Core.GameContext;
    using Belsavel.UI;
    using UI;
    using UnityEngine;

    internal class ValuePack : GameContextModel<ValuePackMessage, ValuePack>
    {
        private List<IValuePackItem> _cachedList;
        private IStoreProduct _cachedOldProduct;
        private IStoreProduct _cachedProduct;
        public static event Action OnValuePackInfoChanged;

        static ValuePack()
        {
            OnValuePackInfoChanged = delegate {};
        }

        /// <summary>
        /// The subscription made here is removed in OnDestroy.
        /// </summary>
        private void Awake()
        {
            GameContextController.OnGameContextUpdated += this.HandleOnGameContextUpdated;
        }

        protected override void OnDestroy()
        {
            GameContextController.OnGameContextUpdated -= this.HandleOnGameContextUpdated;
        }

        /// <summary>
        /// The offer counts as available only when the context data exists and its product id
        /// resolved to a store product.
        /// </summary>
        public override bool HasData()
        {
            return ((this.Data != null) && (this.Product != null));
        }

        private void HandleOnGameContextUpdated(Dictionary<string, object> updatedKeys)
        {
            if (updatedKeys.ContainsKey("ValuePack"))
            {
                // Captured before the cache is replaced. On the first update it is null, so any
                // non-null product id raises the change event.
                string previousProductId = this._cachedProduct == null ? null : this._cachedProduct.ProductId;
                this._cachedList = this.Data.valuePackItems.Cast<IValuePackItem>().ToList();
                this._cachedProduct = Singleton<StoreProductManager>.Instance.ProductForProductId(this.Data.productId);
                // Without an old product id, there is no original price or saving to show.
                if (!string.IsNullOrEmpty(this.Data.oldProductId))
                {
                    this._cachedOldProduct = Singleton<StoreProductManager>.Instance.ProductForProductId(this.Data.oldProductId);
                }
                else
                {
                    this._cachedOldProduct = null;
                }
                if (previousProductId != this.Data.productId)
                {
                    OnValuePackInfoChanged();
                }
            }
        }

        public List<IValuePackItem> ValuePackItems
        {
            get
            {
                return this._cachedList;
            }
        }

        public int EndTime
        {
            get
            {
                return this.Data.endTime;
            }
        }

        public int DiscountPercent
        {
            get
            {
                return this.Data.discount;
            }
        }

        /// <summary>
        /// Falls back to the currency code joined with the raw price when the store gives no
        /// formatted price. With no old product, it returns an empty string.
        /// </summary>
        public string OriginalPrice
        {
            get
            {
                if (this._cachedOldProduct == null)
                {
                    return string.Empty;
                }
                if (!(string.IsNullOrEmpty(this._cachedOldProduct.FormattedPrice)))
                {
                    return this._cachedOldProduct.FormattedPrice;
                }
                return (this._cachedOldProduct.CurrencyCode + this._cachedOldProduct.Price);
            }
        }

        public IStoreProduct Product
        {
            get
            {
                return this._cachedProduct;
            }
        }

        public string DiscountedPrice
        {
            get
            {
                if (this._cachedProduct == null)
                {
                    return string.Empty;
                }
                if (!(string.IsNullOrEmpty(this.Product.FormattedPrice)))
                {
                    return this._cachedProduct.FormattedPrice;
                }
                return (this._cachedProduct.CurrencyCode + this._cachedProduct.Price);
            }
        }

        public string SavingAmountPrice
        {
            get
            {
                if ((this._cachedOldProduct == null) || (this._cachedProduct == null))
                {
                    return string.Empty;
                }
                // The cast to int drops any fraction. For example, 9.99 − 5.49 gives 4.5, which
                // shows as the currency code followed by 4.
                int savingAmount = (int) (this._cachedOldProduct.NumericPrice - this._cachedProduct.NumericPrice);
                return (this._cachedProduct.CurrencyCode + savingAmount);
            }
        }
    }
}
