/*
 * A message that pairs a shop category id with a shop item id; both read -1 until set, and each
 * setter stores any value unchecked.
 */
using Belsavel.Core; 

namespace Belsavel.Game 
{
    public class AppShopItemMessage 
    {
        private int _bakeryShopCategoryId = -1;
        /// <summary>
        /// Kept apart from the category id, so nothing here ties an item id to the category it is
        /// paired with.
        /// </summary>
        private int _bakeryShopItemId = -1;

        public AppShopItemMessage () 
        {
        }
        
        public int BakeryShopCategoryId 
        {
            get 
            {
                return _bakeryShopCategoryId;
            }
            set 
            {
                _bakeryShopCategoryId = value;
            }
        }
        
        public int BakeryShopItemId 
        {
            get 
            {
                return _bakeryShopItemId;
            }
            set 
            {
                _bakeryShopItemId = value;
            }
        }
    }
}
