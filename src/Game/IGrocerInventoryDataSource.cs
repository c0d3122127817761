/*
 * Supplies the grocer inventory view: shop count and current index, close button visibility,
 * storage capacity, count and over-capacity check, the storage cell behaviour, and a grocer model
 * for each index.
 */
using Belsavel.Game;

namespace Belsavel.Game
{
    public interface IGrocerInventoryDataSource
	{
		int NumberOfAvailableShops {
            get;
        }
        int CurrentShopIndex {
            get;
        }
        bool ShouldShowCloseButton{
            get;
        }

		int GetStorageCapacity();
		
		bool IsStorageOverCapacity();
		
		int GetCurrentStorageCount();

		CellBoard.StorageCellBehaviour GetStorageCellBehaviour();

		GrocerElementInventoryModel LoadGrocerModel(int index);
	}
}
