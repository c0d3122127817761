/*
 * Exposes a PuzzleUserInfoMessage through the read-only PuzzleUserInfo property.
 */
namespace Belsavel.Core.GameContext
{
    public interface IPuzzleUserInfoMessage
    {
        PuzzleUserInfoMessage PuzzleUserInfo { get; }
    }
}
