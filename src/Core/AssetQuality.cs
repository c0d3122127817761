/*
 * Low, Medium and High take increasing values after None, which is 0 and the default.
 */
namespace Belsavel.Core
{
	public enum AssetQuality
    {
        None,
        Low,
        Medium, 
        High
    }
}
