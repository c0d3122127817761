namespace Belsavel.Game
{
	/// <summary>
	/// Takes a tap on a call-to-action marker.
	/// </summary>
	public interface ICTATap
	{
		void OnCTATap();
	}
}
