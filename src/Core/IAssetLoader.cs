/*
 * A named loader with synchronous and asynchronous asset loads, a coroutine preload, and both
 * forced and conditional unloading.
 */
using System.Collections;

namespace Belsavel.Core
{
	public interface IAssetLoader
	{
		string Name { get; }

		AssetLoadRequest LoadAsset(string assetName);

		AssetLoadRequest LoadAssetAsync(string assetName);

		IEnumerator PreloadAssets();

		void Unload();

		bool UnloadIfNecessary();
	}
}
