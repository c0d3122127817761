using Belsavel.Core;

namespace Belsavel.Game
{
	/// <summary>
	/// Recipes learned by discovery: a discovery craft, once harvested, teaches its recipe. A recipe
	/// that no discovery craft teaches is known from the start.
	/// </summary>
	public class DiscoveryManager : GameContextModel<DiscoveredRecipesMessage, DiscoveryManager>
	{
		public bool IsDiscoveryCraft(int craftId)
		{
			var craft = AppCraftList.Instance.LoadById(craftId);
			return craft != null && craft.IsDiscoveryCraft();
		}

		/// <summary>
		/// The recipe that the craft makes: the one a discovery craft teaches, or the craft itself.
		/// </summary>
		public AppCraftMessage CraftLearnedByDiscovery(int craftId)
		{
			var craft = AppCraftList.Instance.LoadById(craftId);
			if (craft != null && craft.IsDiscoveryCraft())
			{
				return AppCraftList.Instance.LoadById(craft.learnedCraftId);
			}
			return craft;
		}

		/// <summary>
		/// The discovery craft that teaches the recipe, or null.
		/// </summary>
		public AppCraftMessage DiscoveryCraftForRecipe(int recipeId)
		{
			return AppCraftList.Instance.GetCrafts().Find(craft => craft.learnedCraftId == recipeId);
		}

		public bool IsKnownRecipe(int recipeId)
		{
			return DiscoveryCraftForRecipe(recipeId) == null || (Data != null && Data.craftIds.Contains(recipeId));
		}

		/// <summary>
		/// Whether a cell is cooking the discovery craft now.
		/// </summary>
		public bool IsInProgress(int discoveryCraftId)
		{
			return SharedBoard.Instance.Data != null && SharedBoard.Instance.Data.cells.Exists(cell => cell.BaseCell.craftId == discoveryCraftId);
		}

		public void UnlockCraft(int recipeId)
		{
			if (Data == null)
			{
				return;
			}
			if (!Data.craftIds.Contains(recipeId))
			{
				Data.craftIds.Add(recipeId);
			}
		}

		/// <summary>
		/// A discovery craft teaches its recipe.
		/// </summary>
		public void UnlockCraftIfNecessary(int craftId)
		{
			var craft = AppCraftList.Instance.LoadById(craftId);
			if (craft != null && craft.IsDiscoveryCraft())
			{
				UnlockCraft(craft.learnedCraftId);
				Events.EventManager.BroadcastEvent(new Events.DiscoveryEvent(craftId));
			}
		}
	}
}
