namespace Belsavel.Core
{
	/// <summary>
	/// Something a requirement can be matched against, named by its event identifier.
	/// </summary>
	public interface IMatchable
	{
		string GetEventIdentifier();
	}
}
