/*
 * The ad formats that AdProvider.SupportAdType checks; Video is never supported there.
 */
namespace UnityUtilities.Models
{
    public enum AdType
    {
        Banner,
        Fullscreen,
        Video
    }
}
