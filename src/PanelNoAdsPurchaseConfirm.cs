/*
 * A confirmation popup with only a close button; the shop opens it after the ad-removal purchase
 * succeeds.
 */
using UnityEngine;

public class PanelNoAdsPurchaseConfirm : PopupBase
{
    [SerializeField]
    private UIButton btnClose = null;

    //-- PopupPanel Life cycle
    public override void Init(Qualetro.PopupType _popupType)
    {
        base.Init(_popupType);

        EventDelegate.Set(btnClose.onClick, OnClick_Close);
    }

    //-- Button ButtonAction
    private void OnClick_Close()
    {
        GameManager.instance.ClosePopupWithoutTween(Qualetro.PopupType.noAdsPurchaseConfirm);
    }
}
