/*
 * Screen fade popup driven by the tweens on one root object. Open plays all of them forward. When
 * the tween with the smallest delay finishes, it fires the onDeepDark callback. When the one with
 * the largest delay finishes, the popup closes, and Close rewinds every tween so the fade can play
 * again. Set supplies the callback before Open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Qualetro;

public class PanelTransition : PopupBase
{
    [SerializeField] private GameObject tweenRoot;

    private List<UITweener> tweens;
    private Action onDeepDark = () => { };

    public override void Init(PopupType _popupType)
    {
        // Unlike the other panels, this Init does not call base.Init.
        InitPanels();
        InitTweens();
    }

    public void Set(Action _onDeepDark)
    {
        onDeepDark = _onDeepDark;
    }

    public override void Open(Action _onFinishOpening, Action _onClose)
    {
        base.Open(_onFinishOpening, _onClose);
        for (int i = 0; i < tweens.Count; i++)
        {
            tweens[i].PlayForward();
        }
    }
    public override void Close(bool _tween)
    {
        base.Close(_tween);
        for (int i = 0; i < tweens.Count; i++)
        {
            tweens[i].ResetToBeginning();
        }
    }

    private void InitTweens()
    {
        tweens = new List<UITweener>(tweenRoot.GetComponents<UITweener>());
        // tweenRoot needs at least one UITweener. With delays 0, 0.5 and 1.0, start is the 0 tween
        // and end is the 1.0 tween. Because the comparisons are strict, ties keep the earlier
        // component.
        UITweener start = tweens[0];
        UITweener end = tweens[0];
        float minDelay = tweens[0].delay;
        float maxDelay = tweens[0].delay;
        for (int i = 0; i < tweens.Count; i++)
        {
            if (maxDelay < tweens[i].delay)
            {
                maxDelay = tweens[i].delay;
                end = tweens[i];
            }
            if (tweens[i].delay < minDelay)
            {
                minDelay = tweens[i].delay;
                start = tweens[i];
            }
        }
        start.SetOnFinished(OnFinish_StartTween);
        end.AddOnFinished(OnFinish_EndTween);
    }

    private void OnFinish_StartTween()
    {
        onDeepDark();
    }

    private void OnFinish_EndTween()
    {
        GameManager.instance.ClosePopupWithoutTween(PopupType.transition);
    }
}
