using UnityEngine;
using AppodealAds.Unity.Api;

/// <summary>
/// Ad controller on "rek", kept across scenes. The ad service is set up once, by the first
/// instance; a later copy of "rek" removes itself.
/// </summary>
public class ReklamaVC : MonoBehaviour {
    public static ReklamaVC instance;
    public bool off_ads;
    public string appKey;

    void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        Appodeal.initialize(appKey, Appodeal.INTERSTITIAL | Appodeal.NON_SKIPPABLE_VIDEO);
    }
    /// <summary>
    /// Interstitial, unless the player has turned ads off.
    /// </summary>
    public void inster()
    {
        if (!off_ads)
            Appodeal.show(Appodeal.INTERSTITIAL);
    }
    public void video()
    {
        Appodeal.show(Appodeal.NON_SKIPPABLE_VIDEO);
    }
    /// <summary>
    /// True while a video is loaded.
    /// </summary>
    public bool zag()
    {
        return Appodeal.isLoaded(Appodeal.NON_SKIPPABLE_VIDEO);
    }
}
