/*
 * When the tutorial action starts, fertilizes each counter that CookingProductManager reports as
 * holding food; ending the action does nothing.
 */
using Belsavel.Tutorials;

namespace Belsavel.Game.Tutorials.Actions
{
	public class TutorialActionFertilizeCounters : TutorialAction
	{
		public override void OnActionStarted()
		{
			foreach(CounterCellBehaviour counterCell in Singleton<CookingProductManager>.Instance.CountersWithFood())
			{
				counterCell.Fertilize();
			}
		}
		
		public override void OnActionEnded()
		{
			
		}
	}
}
