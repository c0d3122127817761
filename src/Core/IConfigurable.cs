/*
 * Takes a data value of type T through Configure.
 */
namespace Belsavel.Core
{
	public interface IConfigurable<T>
	{
		void Configure(T data);
	}
}
