/*
 * A notice popup whose single close button closes it through GameManager, by its RestoreDone popup
 * type.
 */
using UnityEngine;

public class PanelRestoreDone : PopupBase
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
        GameManager.instance.ClosePopupWithoutTween(Qualetro.PopupType.RestoreDone);
    }
}
