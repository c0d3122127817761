using System;

namespace Belsavel.Game
{
	/// <summary>
	/// What the HUD's featured button shows and does, and how long it stays.
	/// </summary>
	public interface IFeaturedButtonDescriptor : IComparable, IEquatable<IFeaturedButtonDescriptor>
	{
		string ButtonImageName { get; }

		long TimeRemaining { get; }

		void ButtonAction();
	}
}
