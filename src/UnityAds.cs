/*
 * Wraps the Unity Ads API. It initializes with the Android game id, reports whether the reward and
 * interstitial placements are ready, and shows a placement with a result callback. Only a finished
 * ad is passed on, through AdManager.OnAdCompleted. The singleton persists across scenes, and
 * duplicates are destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using UnityEngine;

public class UnityAds : MonoBehaviour
{
    public static UnityAds instance;


    private string googleID = "YOUR_ANDROID_GAME_ID";
    private string iosID = "YOUR_IOS_GAME_ID";

    /// <summary>
    /// Filled from googleID in Start and passed to Advertisement.Initialize.
    /// </summary>
    private string adUnitID = string.Empty;

    //Placement ID
    [HideInInspector]
    public string rewardPlacementId = "rewardedVideo";
    [HideInInspector]
    public string interstitialPlacementId = "video";
    
    private float currentTimeScale = 1f;

    private void Awake()
    {
        if(instance ==null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }

        else if(instance!= this)
        {
            Destroy(gameObject);
        }

    }
    private void Start()
    {
        adUnitID = googleID;	// Android
        Advertisement.Initialize(adUnitID, true);	// Enable test mode
    }

    public bool IsRewardAdLoaded()
    {
        if (Advertisement.IsReady(rewardPlacementId))
        {
            return true;
        }       
       
        else
        {
            return false;
        }
        
    }

    public bool IsInterstitialAdLoaded()
    {
        if (Advertisement.IsReady(interstitialPlacementId))
        {
            return true;
        }

        else
        {
            return false;
        }

    }

    /// <summary>
    /// An empty placement id becomes null, which the Ads API treats as the default placement.
    /// </summary>
    public void ShowAd(string placementId = "")
    {
        if (string.Equals(placementId, string.Empty))
        {
            placementId = null;
        }

        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackhandler;

        // If the placement is not ready, nothing is shown and no callback fires, so AdManager
        // never receives a completion for that request.
        if (Advertisement.IsReady(placementId))
        {
            Advertisement.Show(placementId, options);
        } 
    }

 
    /// <summary>
    /// Only Finished grants a reward; Skipped and Failed are ignored, so AdManager's adID stays set
    /// until the next request overwrites it.
    /// </summary>
    void AdCallbackhandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                AdManager.instance.OnAdCompleted();
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }
    

    IEnumerator WaitForAd()
    {
        currentTimeScale = Time.timeScale;
        Time.timeScale = 0f;

        yield return null;

        while (Advertisement.isShowing)
            yield return null;

        Time.timeScale = currentTimeScale;
    }
}
