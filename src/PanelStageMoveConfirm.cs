/*
 * Confirm dialog before a stage move: Set stores the action, Cancel only closes, and OK also runs
 * the action.
 */
using System;
using UnityEngine;
using Qualetro;

public class PanelStageMoveConfirm : PopupBase
{
    [SerializeField] private UIButton btnCancel;
    [SerializeField] private UIButton btnOK;

    private Action onClickOk = () => { };

    public override void Init(PopupType _popupType)
    {
        base.Init(_popupType);
        EventDelegate.Set(btnCancel.onClick, OnClick_Cancel);
        EventDelegate.Set(btnOK.onClick, OnClick_OK);
    }

    public void Set(Action _onClickOk)
    {
        onClickOk = _onClickOk;
    }

    private void OnClick_Cancel()
    {
        GameManager.instance.ClosePopupWithoutTween(PopupType.stageMoveConfirm);
    }

    private void OnClick_OK()
    {
        // The dialog closes before the callback runs, so the action starts with the popup already
        // gone.
        OnClick_Cancel();
        onClickOk();
    }
}
