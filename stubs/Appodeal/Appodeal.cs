// Stand-in for the Appodeal ad service: an initialised ad type counts as loaded, and showing an ad
// only logs it.
using UnityEngine;

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int INTERSTITIAL = 1, NON_SKIPPABLE_VIDEO = 2;
        internal static int types;

        public static void initialize(string appKey, int adTypes) => types |= adTypes;
        public static bool isLoaded(int adTypes) => (types & adTypes) == adTypes;

        public static bool show(int adTypes)
        {
            if (!isLoaded(adTypes)) return false;
            Debug.Log("Ad shown: " + (adTypes == INTERSTITIAL ? "interstitial" : "video"));
            return true;
        }
    }
}
