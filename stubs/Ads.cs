// Stand-in for the two ad SDKs the game calls: no ad is shown, each call is only logged.
using UnityEngine;

public class AdmobAd
{
    static readonly AdmobAd instance = new AdmobAd();
    public static AdmobAd Instance() { return instance; }
    public void LoadInterstitialAd(bool isTest) { Debug.Log("Ad: interstitial would show"); }
}

public static class AdController
{
    public const int TYPE_DISPLAY = 1;
    public static void initAdWithSectionId(string sectionId, int type) { Debug.Log("Ad: section " + sectionId); }
    public static void loadAd() { Debug.Log("Ad: display ad would show"); }
}
