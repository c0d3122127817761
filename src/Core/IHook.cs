/*
 * Given a target object and a base value, returns the property value to use.
 */
namespace Belsavel.Core
{
	public interface IHook<TObject, TProperty>
	{
		TProperty GetValue(TObject target, TProperty baseValue);
	}
}
