/*
 * Review prompt. Yes shows RateControl's prompt, records the review flag in storage and closes; No
 * closes without setting the flag. Both paths close through the same helper.
 */
using Qualetro;
using UnityEngine;

public class PanelReview : PopupBase
{
    [SerializeField]
    private UIButton btnYes = null;
    [SerializeField]
    private UIButton btnNo = null;

    public override void Init(Qualetro.PopupType _popupType)
    {
        base.Init(_popupType);

        EventDelegate.Set(btnYes.onClick, OnClick_Yes);
        EventDelegate.Set(btnNo.onClick, OnClick_No);
    }

    private void ClosePanel()
    {
        GameManager.instance.ClosePopupWithoutTween(Qualetro.PopupType.Review);
    }

    private void OnClick_Yes()
    {
        SingletonMB<RateControl>.instance.ShowPrompt(true);
        UserStorage.Review = true;
        ClosePanel();
    }

    private void OnClick_No()
    {
        ClosePanel();
    }
}
