namespace Belsavel.Game
{
	/// <summary>
	/// A notification the device is to show at a set time.
	/// </summary>
	public class AppScheduleLocalNotification
	{
	}
}
