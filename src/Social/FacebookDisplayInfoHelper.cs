/*
 * Supplies display fallbacks for Facebook data. A null or empty name becomes the localized default
 * sender name. A square Graph profile picture URL is built only for an id that is non-empty and
 * not "0"; any other id gives an empty string.
 */
using Belsavel.Core;

namespace Belsavel.Social
{
    public static class FacebookDisplayInfoHelper
    {
        public static string GetFriendNameOrDefault(string facebookName)
        {
            if (string.IsNullOrEmpty(facebookName))
            {
                return Singleton<AppStrings>.Instance.StringForKey("FB:GIFTING:DEFAULT_SENDER");
            }
            return facebookName;
        }

        public static string GetProfileImageLink(string fbuid)
        {
            string profileImageUrl = string.Empty;

            if (IsValidFbuid(fbuid))
            {
                profileImageUrl = Singleton<FacebookHelper>.Instance.GraphProfilePictureUrlForFbuid(fbuid, "square");
            }
            return profileImageUrl;
        }

        static bool IsValidFbuid(string fbuid)
        {
            return !string.IsNullOrEmpty(fbuid) && fbuid != "0";
        }
    }
}
