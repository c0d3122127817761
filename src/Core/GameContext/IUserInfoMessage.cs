/*
 * Exposes a UserInfoMessage through the read-only UserInfo property.
 */
namespace Belsavel.Core.GameContext
{
    public interface IUserInfoMessage
    {
        UserInfoMessage UserInfo { get; }
    }
}
