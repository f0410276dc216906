/*
 * Drives a rewarded-video button. A coroutine started on enable polls every half second and
 * switches between the clickable "on" button and the "off" object, based on network reachability
 * and HeyzapControl availability. After SetRemainTime it also runs a cooldown countdown from the
 * stored title reward time, keeping the button off and showing the time left in the label until
 * the cooldown passes. The ChangeRewardedTimeFromTitle event recomputes the countdown target.
 */
using System;
using System.Collections;
using System.Globalization;
using Qualetro;
using Qualetro.EventBusSystem;
using UnityEngine;

public class RewardAdButton : MonoBehaviour
{
    [SerializeField]
    private UIButton                     on;
    [SerializeField]
    private GameObject                   off;
    [SerializeField]
    private UILabel                      lblRemainTime;
    private Coroutine                    stateChecker;
    private bool                         showRemain;
    private int                          maxRemainSec;
    private DateTime                     targetTimeForReward;

    public void Init(EventDelegate.Callback _onClick)
    {
        EventBus.Subscribe<GameEventType>(OnGameEvent);

        EventDelegate.Set(on.onClick, _onClick);
    }

    public void SetRemainTime(int _min)
    {
        // Converts minutes to seconds, so 5 becomes 300. It must be set first because
        // SetTargetTimeForReward reads maxRemainSec.
        maxRemainSec = _min * 60;
        SetTargetTimeForReward();
    }

    void OnEnable()
    {
        stateChecker = StartCoroutine(CheckState());
    }

    void OnDisable()
    {
        if (null != stateChecker)
        {
            StopCoroutine(stateChecker);
            stateChecker = null;
        }
    }

    private void SetButtonState(bool _on)
    {
        on.gameObject.SetActive(_on);
        off.SetActive(!_on);
    }
    
    private void SetTargetTimeForReward()
    {
        // Without a label this call does not enable the countdown branch in CheckState.
        if (null == lblRemainTime)
        {
            return;
        }
                
        string _rewardedTimeStr = UserStorage.RewardedTimeFromTitle;
        if (string.Empty == _rewardedTimeStr)            
        {
            // An empty stored time puts the target maxRemainSec in the past, so the first check
            // sees a negative remainder and ends the countdown at once.
            targetTimeForReward = DateTime.Now.AddSeconds(-maxRemainSec);
        }            
        else
        {
            DateTime _rewardedTime = DateTime.ParseExact(_rewardedTimeStr, UserStorage.TIME_FORMAT, CultureInfo.InvariantCulture);
            // The target is the stored reward time plus the cooldown; e.g. a time stored 100 s ago
            // with a 300 s cooldown leaves 200 s.
            targetTimeForReward = _rewardedTime.AddSeconds(maxRemainSec);
        }

        lblRemainTime.gameObject.SetActive(true);

        lblRemainTime.text = string.Empty;

        showRemain = true;
    }

    private int GetRemainSec()
    {
        TimeSpan _remain = targetTimeForReward - DateTime.Now;
        double _totalSec = _remain.TotalSeconds;

        // Whole seconds are truncated (12.8 becomes 12), and any negative remainder maps to -1,
        // which CheckState treats as finished.
        return 0 <= _totalSec ? (int)_totalSec : -1;
    }

    private IEnumerator CheckState()
    {       
        bool _available = false;

        float _remainSec = 0f;

        while (true)
        {
            if (Application.internetReachability != NetworkReachability.NotReachable && HeyzapControl.instance.IsRewardVideoAvailable() == true)
            {
                _available = true;
            }
            else
            {
                _available = false;
            }

            if (_available == true)
            {
                SetButtonState(true);
            }
            else
            {
                SetButtonState(false);
            }

            // 남은시간 표시
            if (showRemain == true)
            {
                if (_available == true)
                {
                    _remainSec = GetRemainSec();

                    // Once the cooldown is over the countdown switches itself off, and only a
                    // later SetTargetTimeForReward starts it again.
                    if (_remainSec < 0)
                    {
                        SetButtonState(true);

                        lblRemainTime.gameObject.SetActive(false);

                        showRemain = false;
                    }
                    else
                    {
                        SetButtonState(false);

                        lblRemainTime.text = TimeUtil.ConvertTime(_remainSec);
                    }
                }                
                else
                {
                    // While no ad is available during a countdown, both button states are hidden,
                    // overriding the SetButtonState call made earlier in the same pass.
                    lblRemainTime.text = string.Empty;
                    on.gameObject.SetActive(false);
                    off.gameObject.SetActive(false);
                }
            }

            yield return new WaitForSeconds(0.5f);
        }
    }

    #region EventHandle
    private void OnGameEvent(GameEventType _e)
    {
        if (_e == GameEventType.ChangeRewardedTimeFromTitle)
        {
            SetTargetTimeForReward();
        }
    }
    #endregion
}
