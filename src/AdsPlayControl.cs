/*
 * Decides when a full-screen ad follows a stage clear. Each ClearLevel event from the EventBus
 * bumps a counter, and HandleInterstitial plays an ad through HeyzapControl once the counter
 * reaches a threshold, then resets it. Leaving a stage through the pause menu requests an ad
 * without consulting the counter.
 */
using System;
using Qualetro;
using Qualetro.EventBusSystem;
using UnityEngine;

public class AdsPlayControl : MonoBehaviour
{
    private int clearStageNum;

    public void Init()
    {
        EventBus.Subscribe<GameEventType>(OnGameEvent);
    }

    public void HandleInterstitial(Action _onEnd)
    {
        if (CanInterstitialPlay() == true)
        {
            PlayInterstitial(() =>
            {
                _onEnd();
            });

            // The counter resets as soon as the ad is requested, even if HeyzapControl then skips
            // it.
            clearStageNum = 0;
        }
        else
        {
            _onEnd();
        }
    }

    private void PlayInterstitial(Action _onEnd)
    {
        HeyzapControl.instance.ShowInterstitial(() =>
        {
            _onEnd();
        });
    }

    #region EventHandle
    private void OnGameEvent(GameEventType _e)
    {
        if (_e == GameEventType.ClearLevel)
        {
            Debug.Log("[mira] - AdsPlayControl: ClearLevel Event");
            clearStageNum++;
        }
        else if (_e == GameEventType.GotoStageSelectFromPause)
        {
            Debug.Log("[mira] - PlayInterstitial By Pause");
            PlayInterstitial(() =>
            {
            });
        }
    }
    #endregion

    private bool CanInterstitialPlay()
    {
        if (UserStorage.NoAds == true)
        {
            return false;
        }

        return GetBaseStage() <= clearStageNum;
    }

    private int GetBaseStage()
    {
        // The threshold is 8 clears while UserStorage.ClearNum is 8 or less, and 3 once it exceeds
        // 8; e.g. ClearNum 9 gives 3.
        if (8 < UserStorage.ClearNum)
        {
            return 3;
        }
        else
        {
            return 8;
        }
    }
}
