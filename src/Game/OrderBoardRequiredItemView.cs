/*
 * View for one required item of an order. It loads the recipe image asynchronously from the
 * configured URL, shows a completion mark once no more items are needed, and forwards recipe
 * presses to its controller for the item info slider.
 */
using UnityEngine;
using UnityEngine.UI;
using Belsavel.Core;

namespace Belsavel.Game
{
    public class OrderBoardRequiredItemViewConfig
    {
        public OrderBoardRequiredItemViewController controller;

        public string recipeImageURL;
        public int fulfilledQuantity;
        public int requiredQuantity;
    }

    public class OrderBoardRequiredItemView : MonoBehaviour, IConfigurable<OrderBoardRequiredItemViewConfig>
    {
        [SerializeField]
        private Image _recipeImage;

        [SerializeField]
        private Image _completeImage;

        private OrderBoardRequiredItemViewController _controller;

        public void Configure(OrderBoardRequiredItemViewConfig config)
        {
            _controller = config.controller;

            var itemInProgress = config.controller.InItemProgress;
            // The mark shows once the fulfilled count has reached the required count.
            _completeImage.gameObject.SetActive(!itemInProgress);

            _recipeImage.AsyncLoadSprite(config.recipeImageURL);
        }

        public void OnRecipePressed()
        {
            _controller.ShowItemInfoSlider();
        }
    }
}
