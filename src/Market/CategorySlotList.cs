/*
 * Closes the generic base over ICategorySlotMessage and itself, adding no members.
 */
namespace Belsavel.Market {
	public class CategorySlotList : BaseCategorySlotList<ICategorySlotMessage, CategorySlotList> {
	}
}
