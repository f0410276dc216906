/*
 * Wraps the Heyzap SDK for banner, interstitial and rewarded video ads. Init starts the SDK,
 * fetches each full-screen ad type in advance and installs display listeners, which later report
 * SDK states back through stored Action fields. Interstitial and reward video share three hooks
 * set from outside (try-showing, showing, ad-end), while the end and completion actions are
 * replaced on each show call. Every Action starts as an empty lambda, so invoking one before it is
 * set does nothing.
 */
using System;
using Heyzap;
using Qualetro;
using Qualetro.EventBusSystem;

public class HeyzapControl : SingletonMB<HeyzapControl>
{
    /// <summary>
    /// Replaced by each ShowInterstitial that reaches the SDK, and run when the interstitial
    /// reports "hide" or "failed".
    /// </summary>
    private System.Action onEndInterstitial = () =>
    {        
    };
    /// <summary>
    /// Replaced by each ShowRewardVideo that reaches the SDK, and run only on a completed rewarded
    /// view.
    /// </summary>
    private System.Action onCompleteRewardVideo = () =>
    {        
    };
    private System.Action onTryShowingAD = () =>
    {
    };
    private System.Action onShowAD = () =>
    {
    };
    private System.Action onHandleADEnd = () =>
    {
    };
    
    public void Init()
    {
        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
        HZInterstitialAd.Fetch();
        HZVideoAd.Fetch();
        HZIncentivizedAd.Fetch();
        InitCallbacks();
    }

    #region Set Callback
    /// <summary>
    /// Each setter overwrites the single stored hook, so only the most recently set callback runs.
    /// </summary>
    public void SetCallback_TryShowingAD(Action _callback)
    {
        onTryShowingAD = _callback;
    }

    public void SetCallback_ShowingAD(Action _callback)
    {
        onShowAD = _callback;
    }

    public void SetCallback_HandleADEnd(Action _callback)
    {
        onHandleADEnd = _callback;
    }
    #endregion

    public bool IsRewardVideoAvailable()
    {
        return HZIncentivizedAd.IsAvailable();
    }

    #region Banner
    public void ShowBanner()
    {
        // With NoAds set the banner is never shown, though HideBanner still calls the SDK.
        if (NoAds() == true)
        {
            return;
        }

        HZBannerShowOptions showOptions = new HZBannerShowOptions()
        {
            Position = "bottom"
        };

        HZBannerAd.ShowWithOptions(showOptions);
        UnityEngine.Debug.Log("[vex] Show Banner");
    }

    public void HideBanner()
    {                
        HZBannerAd.Hide();
    }
    #endregion

    #region Interstitial
    // 전면 광고 
    public void ShowInterstitial(Action _onEnd)
    {
        // No Ads or 인터넷 연결 안됬을때 / 아직 로드가 안됬다면..
        if (NoAds() == true
            || UnityEngine.Application.internetReachability == UnityEngine.NetworkReachability.NotReachable
            || HZInterstitialAd.IsAvailable() == false)

        {
            // Any of the three skip conditions calls _onEnd at once, so the caller continues its
            // flow as if the ad had finished.
            _onEnd();
            return;
        }
        else
        {
            onEndInterstitial = _onEnd;

            UnityEngine.Debug.Log("[mira] - ShowInterstitial");

            // The try-showing hook runs before the SDK Show call, ahead of the "show" state the
            // listener reports.
            onTryShowingAD();

            HZInterstitialAd.Show();
        }
    }
    #endregion

    #region Reward Video

    // 보상형 동영상 광고
    public void ShowRewardVideo(Action _onComplete)
    {
        // When no rewarded video is available nothing runs, neither _onComplete nor the
        // try-showing hook.
        if (IsRewardVideoAvailable() == true)
        {
            onTryShowingAD();

            onCompleteRewardVideo = _onComplete;
            HZIncentivizedAd.Show();
        }
    }    
    #endregion

    #region Callback Init

    private void InitCallback_Interstitial()
    {
        HZInterstitialAd.AdDisplayListener listener =
           (string _adState, string _adTag) =>
           {
               if (_adState.Equals("show"))
               {
                   onShowAD();
               }
               else if (_adState.Equals("hide"))
               {
                   UnityEngine.Debug.Log("[mira] - EndInterstitial");
                   // On "hide" and "failed" the shared end hook runs before the per-call end
                   // action; "fetch_failed" runs only the shared hook.
                   onHandleADEnd();
                   onEndInterstitial();
               }
               else if (_adState.Equals("failed"))
               {
                   UnityEngine.Debug.Log("[mira] - Interstitial Failed");

                   onHandleADEnd();
                   onEndInterstitial();
               }
               else if (_adState.Equals("fetch_failed"))
               {
                   UnityEngine.Debug.Log("[mira] - Interstitial Fetch Failed");

                   onHandleADEnd();
               }
           };

        HZInterstitialAd.SetDisplayListener(listener);
    }

    private void InitCallback_RewardVideo()
    {
        HZIncentivizedAd.AdDisplayListener listener =
          (string _adState, string adTag) =>
          {
              if (_adState.Equals("show"))
              {
                  UnityEngine.Debug.Log("[mira] - show reward video");
                  onShowAD();
              }
              else if (_adState.Equals("hide"))
              {
                  UnityEngine.Debug.Log("[mira] - hide reward video");
                  onHandleADEnd();
              }
              else if (_adState.Equals("failed"))
              {
                  UnityEngine.Debug.Log("[mira] - failed reward video");
                  onHandleADEnd();
              }
              else if (_adState.Equals("fetch_failed"))
              {
                  UnityEngine.Debug.Log("[mira] - fetch_failed reward video");
                  onHandleADEnd();
              }
              else if (_adState.Equals("incentivized_result_complete"))
              {
                  UnityEngine.Debug.Log("[mira] - incentivized_result_complete reward video");
                  // Only a complete rewarded view runs the completion action, after the shared end
                  // hook; an incomplete view or a plain hide ends without it.
                  onHandleADEnd();
                  onCompleteRewardVideo();
              }
              else if (_adState.Equals("incentivized_result_incomplete"))
              {
                  UnityEngine.Debug.Log("[mira] - incentivized_result_incomplete reward video");
                  onHandleADEnd();
              }
          };

        HZIncentivizedAd.SetDisplayListener(listener);
    }

    private void InitCallback_Banner()
    {
        HZBannerAd.AdDisplayListener listener =
          (string _adState, string _adTag) =>
          {
              if (_adState == "loaded")
              {
                  // A loaded banner is announced on the EventBus as BannerLoaded; the error and
                  // click states do nothing.
                  EventBus.Dispatch<GameEventType>(GameEventType.BannerLoaded);
              }
              else if (_adState == "error")
              {
              }
              else if (_adState == "click")
              {
              }
          };

        HZBannerAd.SetDisplayListener(listener);
    }

    private void InitCallbacks()
    {
        InitCallback_Interstitial();
        InitCallback_RewardVideo();
        InitCallback_Banner();
    }
    #endregion

    /// <summary>
    /// Reads the stored NoAds flag on every call instead of caching it, so a change takes effect on
    /// the next show request.
    /// </summary>
    private bool NoAds()
    {
        return UserStorage.NoAds;
    }
}
