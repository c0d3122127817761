namespace Belsavel.Core
{
	/// <summary>
	/// One key and value of an IKeyValueMatchableHolder.
	/// </summary>
	public class KeyValueMatchable
	{
	}
}
