// Stand-in for the ads SDK wrapper: shows no ads; a rewarded video counts as watched to the end.
using UnityEngine;

public class Advertisement : MonoBehaviour
{
    public delegate void RewardedDelegate(string message);

    public static Advertisement Instance;
    public RewardedDelegate rewardedDelegate;
    public bool bannershown;
    public int interstitialcount;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void ShowRewardedVideo() => rewardedDelegate?.Invoke("Finished");
    public void ShowInterstitial() => interstitialcount++;
    public void ShowChartboostInterstitial() => interstitialcount++;
    public void ShowAdmobBar() => bannershown = true;
    public void HideAdmobBar() => bannershown = false;
}
