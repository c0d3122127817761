using Belsavel.Core;

namespace Belsavel
{
	/// <summary>
	/// The hook in place until one is registered: it keeps the base value.
	/// </summary>
	public class NullHook<TObject, TProperty> : IHook<TObject, TProperty>
	{
		public TProperty GetValue(TObject target, TProperty baseValue)
		{
			return baseValue;
		}
	}
}
