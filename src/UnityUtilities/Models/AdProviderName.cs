/*
 * Names the ad networks an AdProvider can be; Admob is the only one.
 */
namespace UnityUtilities.Models
{
    public enum AdProviderName
    {
        Admob
    }
}
