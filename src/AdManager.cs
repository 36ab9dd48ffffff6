/*
 * Routes reward and interstitial ad requests to the Unity Ads component and grants the reward when
 * an ad finishes. HealthAd and CoinsAd record the pending reward in adID before requesting a
 * reward ad. UnityAds reports a finished ad back through OnAdCompleted, which reads adID to choose
 * Health or Coins. The singleton survives scene loads. Ads only play when admobForAndroid is false
 * and unityForAndroid is true.
 */
using UnityEngine;

public class AdManager : MonoBehaviour
{
    public static AdManager instance;

    public bool admobForAndroid;
    public bool unityForIos;

    public bool admobForIos = true;
    public bool unityForAndroid = true;

    //Unity Ads
    public UnityAds unityAdsScript;
    //GoogleAd Script
    public GoogleAd googleAdScript;

    /// <summary>
    /// Pending reward: 0 means none (interstitial), 1 means health and 2 means coins; OnAdCompleted
    /// reads it when an ad finishes.
    /// </summary>
    private int adID;
    private void Awake()
    {
        // The first instance is kept across scene loads; any copy created by a reloaded scene
        // destroys its own GameObject.
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }

        else if (instance != this)
        {
            Destroy(gameObject);
        }

    }

    // Use this for initialization
    void Start ()
    {
    }

    public void HealthAd()
    {
        AudioManager.instance.buttonClickSound.Play();
        adID = 1;
        SelectAndShowRewardAd();      
    }

    public void CoinsAd()
    {
        AudioManager.instance.buttonClickSound.Play();
        adID = 2;
        SelectAndShowRewardAd();
    }


    public void ShowInterstitialAd()
    {
        adID = 0;
        // An interstitial is attempted only on every third game, for example at gameCount 3, 6 and
        // 9 but not at 4 or 5; a count of 0 also passes.
        if (GameController.instance.gameCount % 3 == 0)
        {           
            SelectAndShowInterstitialAd();
        }
    }

    public void ShowBannerAd()
    {
        if (SaveManager.Instance.state.removeAds)
        {
            return;
        }
    }


    public void HideBannerAd()
    {
  
    }

    void SelectAndShowRewardAd()
    {
        // No other flag combination shows anything or shows a popup; the call just returns.
        if (!admobForAndroid && unityForAndroid)
        {
            if (unityAdsScript.IsRewardAdLoaded())
            {
                unityAdsScript.ShowAd(unityAdsScript.rewardPlacementId);
            }

            else
            {
                PopupManager.instance.ShowInfoPopUp(Localization.noAdAvailable);
            }
        }
    }

    void SelectAndShowInterstitialAd()
    {
        if (SaveManager.Instance.state.removeAds)
        {
            return;
        }

        if (!admobForAndroid && unityForAndroid)
        {
            if (unityAdsScript.IsInterstitialAdLoaded())
            {
                unityAdsScript.ShowAd(unityAdsScript.interstitialPlacementId);
            }
        }
    }



    public void OnAdCompleted()
    {       
        // Any other id, including the 0 set for interstitials, falls through, so a finished
        // interstitial grants nothing.
        switch (adID)
        {
            case 1:
                Health();
                break;
            case 2:
                Coins();
                break;
        }
    }

    private void Health()
    {
        PopupManager.instance.ShowInfoPopUp(Localization.tankHealthIsRevived);

        BulletsHealth.instance.OnHealthAdComplete();

        UIManager.instance.OffPauseScreen();
    }

    private void Coins()
    {
        PopupManager.instance.ShowInfoPopUp(Localization.coinRewardInfo);

        // The 15 coins are added to the saved state and then persisted by UpdateState.
        SaveManager.Instance.state.coins += 15;

        SaveManager.Instance.UpdateState();
    
    }



}
