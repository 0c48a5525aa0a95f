// Stand-ins for the ad services (the ConsoliAds mediation SDK, an AdMob big-banner script and the
// remove-ads prefab): not their code. No ad network is reached; each call is printed. A rewarded
// video counts as watched as soon as it is shown.
using System;
using UnityEngine;

public enum BigBannerPosition { Left }

public class ConsoliAds
{
    private static ConsoliAds instance;

    public static event Action onRewardedVideoAdCompletedEvent;

    public static ConsoliAds Instance
    {
        get
        {
            if (instance == null)
                instance = new ConsoliAds();
            return instance;
        }
    }

    public static implicit operator bool(ConsoliAds ads) { return ads != null; }

    public void initialize(bool userConsent) { Debug.Log("ads: initialize, consent " + userConsent); }

    public void ShowBanner(int sceneIndex) { Debug.Log("ads: banner " + sceneIndex); }

    public void HideBanner() { Debug.Log("ads: hide banner"); }

    public void ShowInterstitial(int sceneIndex) { Debug.Log("ads: interstitial " + sceneIndex); }

    public void ShowRewardedVideo(int sceneIndex)
    {
        Debug.Log("ads: rewarded video " + sceneIndex + " played");
        onRewardedVideoAdCompletedEvent?.Invoke();
    }

    public string SupportEmail() { return "support@studio.example"; }
}

public class AdmobBigBannerAd
{
    private static AdmobBigBannerAd instance;
    public bool m_consent;

    public static AdmobBigBannerAd Instance
    {
        get
        {
            if (instance == null)
                instance = new AdmobBigBannerAd();
            return instance;
        }
    }

    public void showBigBanner(BigBannerPosition position) { Debug.Log("ads: big banner " + position + ", consent " + m_consent); }

    public void hideBigBanner() { Debug.Log("ads: hide big banner"); }
}

public class RemoveAdPrefab
{
    private static RemoveAdPrefab instance;
    private int sceneCounter;

    public static RemoveAdPrefab Instance
    {
        get
        {
            if (instance == null)
                instance = new RemoveAdPrefab();
            return instance;
        }
    }

    /// <summary>
    /// The scenes counted for ads.
    /// </summary>
    public int SceneCounter
    {
        get { return sceneCounter; }
        set
        {
            sceneCounter = value;
            Debug.Log("ads: scene count " + value);
        }
    }
}
