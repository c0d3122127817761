namespace Belsavel.Core
{
	/// <summary>
	/// An asset on its way from an IAssetLoader.
	/// </summary>
	public class AssetLoadRequest
	{
	}
}
