using System.Collections.Generic;

namespace Belsavel.Game
{
	/// <summary>
	/// The crafts that each kind of appliance makes: those whose product the appliance cooks,
	/// hidden ones left out, in craft id order.
	/// </summary>
	public class ApplianceCraftList : Singleton<ApplianceCraftList>
	{
		public List<AppCraftMessage> GetCraftListForApplianceType(ApplianceType applianceType)
		{
			return AppCraftList.Instance.GetCrafts().FindAll(craft => {
				var product = AppItemList.Instance.LoadById(craft.ProductItemId);
				return !craft.isHidden && product != null && product.ApplianceItem != null && product.ApplianceItem.ApplianceType == applianceType;
			});
		}
	}
}
