/*
 * Shows a grocer's stock upgrade dialog: it fills texts and picks either a buy-all panel or a
 * direct upgrade button from a controller's data, then passes button taps on to that controller.
 * Configure has to run before the view is shown, because the show-begin callback uses the
 * controller to build part item views inside the parts container. Registration with the show/hide
 * helper lasts from Awake to OnDestroy.
 */
using UnityEngine;
using Belsavel.Game;
using Belsavel.Core;
using Belsavel.UI;
using Belsavel.Audio;

namespace Belsavel.Game
{
    public class GrocerUpgradeView
        : MonoBehaviour, IConfigurable<GrocerUpgradeViewController>, IViewEventSubscriber, IViewShowBeginSubscriber
    {
        #region Expose to Editor
        [SerializeField] GameObject _buyAllView;
        [SerializeField] GameObject _upgradeNowButtonView;
        [SerializeField] GameObject _partsInfoView;

        [SerializeField] FontController _buyAllCostText;
        [SerializeField] FontController _currentStockText;
        [SerializeField] FontController _upgradeStockText;
        [SerializeField] FontController _headerText;
        [SerializeField] FontController _upgradeInfoText;

        [SerializeField] RectTransform _partsContainer;
        #endregion

        private GrocerUpgradeViewController _controller;

        #region MonoBehaviour
        void Awake()
        {
            // The helper is created here if it is missing, so the show-begin callback always has a
            // source.
            this.GetOrAddComponent<ViewShowHideHelper>().Subscribe(this);
        }

        void OnDestroy()
        {
            // Relies on the helper added in Awake still being on this object.
            GetComponent<ViewShowHideHelper>().Unsubscribe(this);
        }
        #endregion

        #region IConfigurable
        public void Configure(GrocerUpgradeViewController controller)
        {
            _controller = controller;

            _headerText.text = _controller.GrocerName;
            _currentStockText.text = _controller.MaxStock.ToString();
            _upgradeStockText.text = _controller.UpgradedMaxStock.ToString();
            _upgradeInfoText.text = _controller.UpgradeInfoText;

            // When parts are needed, the buy-all panel shows the total cost, and the parts list
            // stays hidden if currency alone covers the upgrade. Otherwise only the upgrade button
            // is shown.
            if(_controller.NeedsParts)
            {
                _buyAllView.SetActive(true);
                _upgradeNowButtonView.SetActive(false);
                _partsInfoView.SetActive(!_controller.NeedsOnlyCurrency);
                _buyAllCostText.text = _controller.BuyAllCost.ToString();
            }
            else
            {
                _buyAllView.SetActive(false);
                _upgradeNowButtonView.SetActive(true);
                _partsInfoView.SetActive(false);
                // The click sound is reassigned on every Configure, but the component is added
                // only once.
                _upgradeNowButtonView.GetOrAddComponent<AudioButtonClick>().AudioFileName = _controller.UpgradeSoundFileName;
            }
        }
        #endregion

        #region IViewShowBeginSubscriber
        public void OnViewShowBegin(GameObject view)
        {
            _controller.InitializeItemViewControllers(_partsContainer);
        }
        #endregion

        #region Event Handling
        public void OnBuyAllTapped ()
        {
            _controller.OnBuyAllTapped();
        }

        public void OnUpgradeTapped()
        {
            _controller.OnUpgradeTapped();
        }

        public void OnInfoTapped()
        {
            _controller.OnInfoTapped();
        }

        public void OnClosePressed()
        {
            _controller.CloseDialog();
        }

        /// <summary>
        /// Leads to the same controller call as OnInfoTapped.
        /// </summary>
        public void OnInfoPressed()
        {
            _controller.OnInfoTapped();
        }
        #endregion
    }
}
