/*
 * Keeps the descriptors featured on the HUD button and answers every query from the current one.
 */
using System.Collections.Generic;
using System.Linq;

namespace Belsavel.Game
{
	/// <summary>
	/// The HUD's featured button: of the events featured there, the first in their order that has
	/// time left.
	/// </summary>
	public class FeaturedButtonManager
	{
		private readonly List<IFeaturedButtonDescriptor> _descriptors = new List<IFeaturedButtonDescriptor>();

		private IFeaturedButtonDescriptor Current
		{
			// Recomputed on every read, so each property asks again. OrderBy with no comparer
			// sorts the descriptors themselves, using their default comparison.
			get { return _descriptors.Where(descriptor => descriptor.TimeRemaining > 0).OrderBy(descriptor => descriptor).FirstOrDefault(); }
		}

		public bool HasFeaturedButton
		{
			get { return Current != null; }
		}

		public long CurrentTimeRemaining
		{
			get { return Current == null ? 0 : Current.TimeRemaining; }
		}

		public string CurrentButtonImageName
		{
			get { return Current == null ? null : Current.ButtonImageName; }
		}

		public void CurrentButtonAction()
		{
			if (Current != null)
			{
				Current.ButtonAction();
			}
		}

		public void Add(IFeaturedButtonDescriptor descriptor)
		{
			// A descriptor equal to one already held is not added again, and Remove drops every
			// equal one.
			if (!_descriptors.Any(descriptor.Equals))
			{
				_descriptors.Add(descriptor);
			}
		}

		public void Remove(IFeaturedButtonDescriptor descriptor)
		{
			_descriptors.RemoveAll(descriptor.Equals);
		}
	}
}
