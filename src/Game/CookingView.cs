/*
 * Fills a cooking panel from a CookingViewController. Configure shows either a no-recipe
 * placeholder or the selected recipe's details, choosing between mastery progress, the cook or
 * learn controls, and the missing-ingredients instant-cook cost. The recipe collection and
 * ingredient list are handed to the controller to fill when the view begins showing, not during
 * Configure. Button handlers forward to controller methods, and the view subscribes itself to a
 * ViewShowHideHelper on Awake and unsubscribes on destroy.
 */
using UnityEngine;
using Belsavel.Core;
using Belsavel.UI;
using UnityEngine.UI;

namespace Belsavel.Game
{
    public class CookingView : MonoBehaviour, IConfigurable<CookingViewController>, IViewEventSubscriber, IViewShowBeginSubscriber
    {
        [SerializeField]
        private RectTransform _ingredientContainer = null;

        [SerializeField]
        private CookingCollectionView _collectionView = null;

        [SerializeField]
        private GameObject _noRecipeSelected = null;

        [SerializeField]
        private GameObject _recipeSelected = null;

        [SerializeField]
        private Button _cookingButton;

        [SerializeField]
        private Button _learnButton;

        [SerializeField]
        private FontController _cookingButtonText;
        
        [SerializeField]
        private GameObject _learnTimeView;
        
        [SerializeField]
        private FontController _learnCostText;

        [SerializeField]
        private Image _learnCostImage;
        
        [SerializeField]
        private FontController _learnTimeText;
        
        [SerializeField]
        private GameObject _haveIngredientsContainer;
        
        [SerializeField]
        private GameObject _needIngredientsContainer;

        [SerializeField]
        private Button _instantCookButton = null;

        [SerializeField]
        private FontController _instantCookCostLabel = null;

        [SerializeField]
        private GameObject _cookEventLootContainer = null;

        [SerializeField]
        private Image _cookEventLootImage;
        
        [SerializeField]
        private Button _closeButton;

        [SerializeField]
        private GameObject _masteryContainer;

        [SerializeField]
        private GameObject _masteryProgressContainer;

        [SerializeField]
        private Slider _masteryProgressSlider;

        [SerializeField]
        private Image _masteryNextLevelIcon;

        [SerializeField]
        private FontController _masteryProgressLabel;

        [SerializeField]
        private FontController _masteryMasteredLabel;

        private CookingViewController _controller;

        private void Awake()
        {
            // Adds the helper if absent, which OnDestroy relies on when it fetches it with
            // GetComponent.
            this.GetOrAddComponent<ViewShowHideHelper>().Subscribe(this);
        }

        private void OnDestroy()
        {
            GetComponent<ViewShowHideHelper>().Unsubscribe(this);
        }

        public void Configure(CookingViewController controller)
        {
            _controller = controller;

            // With no craft selected this returns right after showing the placeholder, leaving all
            // other widgets as they were.
            if (!_controller.IsCraftSelected)
            {
                ShowRecipeViews(false);
                return;
            }
            ShowRecipeViews(true);

            // Mastery details appear only for known mastery recipes; at max level the mastered
            // label replaces the progress bar.
            if (_controller.IsMasteryRecipe() && _controller.IsKnownRecipe())
            {
                _masteryContainer.SetActive(true);
                _masteryNextLevelIcon.AsyncLoadSprite(_controller.GetMasteryNextLevelIcon());
                if (_controller.IsMaxMasteryLevel())
                {
                    _masteryProgressContainer.SetActive(false);
                    _masteryMasteredLabel.gameObject.SetActive(true);
                }
                else
                {
                    _masteryProgressContainer.SetActive(true);
                    _masteryMasteredLabel.gameObject.SetActive(false);
                    // Shows current progress over the next threshold, for example 3/10, while the
                    // slider takes its value from GetMasteryProgress.
                    _masteryProgressLabel.text = string.Format("{0}/{1}", _controller.GetMasteryCurrentProgress(), _controller.GetMasteryNextThresold());
                    _masteryProgressSlider.value = _controller.GetMasteryProgress();
                }
            }
            else
            {
                _masteryContainer.SetActive(false);
            }

            // With ingredients on hand, an unknown recipe gets the learn button with its discovery
            // cost and time, and a known recipe gets the cook button with an appliance-specific
            // label and optional event loot.
            if (_controller.CanPerformCraft())
            {
                _haveIngredientsContainer.gameObject.SetActive(true);
                _needIngredientsContainer.gameObject.SetActive(false);

                // The learn branch hides the event-loot container, so loot is only advertised for
                // known recipes.
                if (!_controller.IsKnownRecipe())
                {
                    _cookingButton.gameObject.SetActive(false);
                    _cookEventLootContainer.SetActive(false);
                    _learnButton.gameObject.SetActive(true);
                    _learnTimeView.SetActive(true);
                    _learnCostImage.AsyncLoadSprite(_controller.GetDiscoverCostIcon());
                    _learnCostText.text = _controller.GetDiscoveryCost().ToString();
                    _learnTimeText.text = TimeUtils.FormatShortTimeString(_controller.GetDiscoveryTime());
                }
                else
                {
                    _cookingButton.gameObject.SetActive(true);
                    _cookingButtonText.text = _controller.GetCookLabelForAppliance();

                    if (_controller.HasEventLoot())
                    {
                        _cookEventLootContainer.SetActive(true);
                        _cookEventLootImage.AsyncLoadSprite(_controller.GetEventLootImage());
                    }
                    else
                    {
                        _cookEventLootContainer.SetActive(false);
                    }

                    _learnButton.gameObject.SetActive(false);
                    _learnTimeView.SetActive(false);
                }
            }
            else
            {
                // Without ingredients only the containers and instant-cook cost change; the cook
                // and learn buttons keep their previous state.
                _haveIngredientsContainer.gameObject.SetActive(false);
                _needIngredientsContainer.gameObject.SetActive(true);
                _instantCookCostLabel.text = _controller.GetCraftPerformCost().ToString();
            }

            // Close button visibility comes from the controller on each Configure; ShowCloseButton
            // and HideCloseButton can override it later.
            _closeButton.gameObject.SetActive(_controller.ShouldShowCloseButton);
        }

        public void OnViewShowBegin(GameObject view)
        {
            // Runs on each show, so the collection and ingredient views are presented with the
            // controller set by the latest Configure.
            _controller.PresentCollectionViewController(_collectionView);
            _controller.PresentIngredientViewControllers(_ingredientContainer);
        }

        private void ShowRecipeViews(bool show)
        {
            // If either object is unassigned, this does nothing and neither view is toggled.
            if (_noRecipeSelected == null || _recipeSelected == null)
            {
                return;
            }

            _noRecipeSelected.gameObject.SetActive(!show);
            _recipeSelected.gameObject.SetActive(show);
        }

        public void ShowCloseButton()
        {
            _closeButton.gameObject.SetActive(true);
        }

        public void HideCloseButton()
        {
            _closeButton.gameObject.SetActive(false);
        }

        public void OnCookButtonTapped()
        {
            // Performs the selected craft through the controller; this view does not re-check
            // ingredients first.
            _controller.PerformCraft();
        }

        public void OnGetIngredientButtonTapped()
        {
            _controller.GetMissingIngredient();
        }

        public void OnInstantCookButtonTapped()
        {
            // Handler for the instant-cook button, which buys the missing parts through the
            // controller.
            _controller.PurchasePartsForCraft();
        }

        public void OnLearnButtonTapped()
        {
            _controller.LearnTapped();
        }

        public void OnMasteryInfoButtonTapped()
        {
            _controller.OpenMasteryInfoView();
        }
    }
}
