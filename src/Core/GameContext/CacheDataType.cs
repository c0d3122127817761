/*
 * Serializable cache categories; SDV is declared first, so it is 0 and the default.
 */
namespace Belsavel.Core.GameContext
{
	[System.Serializable]
    public enum CacheDataType
    {
        SDV,
        System,
        User,
        None
    }
}
