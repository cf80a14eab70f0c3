// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad network here, and not Unity's code.
// Show prints that an interstitial was shown.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Show() => Engine.Print("[ad] interstitial shown");
    }
}
