/*
 * A message that carries one shop category id, which reads -1 until a caller sets it.
 */
using Belsavel.Core; 

namespace Belsavel.Game 
{
    public class AppShopCategoryMessage 
    {
        /// <summary>
        /// -1 marks the id as unset; the setter stores any value without checks.
        /// </summary>
        private int _bakeryShopCategoryId = -1;

        public AppShopCategoryMessage () 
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
    }
}
