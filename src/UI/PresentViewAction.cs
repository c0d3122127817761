using System;

namespace Belsavel.UI
{
	/// <summary>
	/// The action that shows a view, with the delay before it may show; it is known by its show
	/// action, so removing the action removes it.
	/// </summary>
	public class PresentViewAction
	{
		public readonly Action show;
		public readonly float delay;

		public PresentViewAction(Action show, float delay)
		{
			this.show = show;
			this.delay = delay;
		}

		/// <summary>
		/// Whether the view is still wanted when its turn comes.
		/// </summary>
		public virtual bool ShouldShow()
		{
			return true;
		}
	}
}
