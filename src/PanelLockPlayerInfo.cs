/*
 * Shows what a locked character needs. Set loads its picture and condition text, then its
 * progress, all looked up by player ID through GameManager and UserStorage.
 */
using UnityEngine;
using Qualetro.EventBusSystem;

public class PanelLockPlayerInfo : PopupBase
{
    //-- Editor Property
    [SerializeField]
    private UIButton btnClose = null;
    [SerializeField]
    private UITexture texture = null;
    [SerializeField]
    private UILabel lblCondition = null;
    [SerializeField]
    private UILabel lblConditionState = null;
    [SerializeField]
    private UIProgressBar conditionBar = null;

    //-- PopupPanel Life cycle
    public override void Init(Qualetro.PopupType _popupType)
    {
        base.Init(_popupType);

        EventDelegate.Set(btnClose.onClick, OnClick_Close);
    }

    public void Set(int _playerID)
    {
        texture.mainTexture = GameManager.instance.GetPlayerTexture(_playerID);
        SetCondition(_playerID);
    }

    private void SetCondition(int _playerID)
    {
        lblCondition.text = GameManager.instance.GetPlayerRewardCondition(_playerID);
        var playerGetType = GameManager.instance.GetPlayerGetType(_playerID);
        int neededVal = GameManager.instance.GetPlayerGetValue(_playerID);
        // The user's current value is read for the event type that this character is earned by.
        int myVal = UserStorage.GetGameEventValue(playerGetType);

        lblConditionState.text = string.Format("({0} / {1})", myVal, neededVal);
        // The bar uses GameManager's rate rather than myVal / neededVal, so the text and the bar
        // come from separate calculations.
        conditionBar.value = GameManager.instance.GetPlayerRewardProcessRate(_playerID);
    }

    //-- ButtonAction
    private void OnClick_Close()
    {
        GameManager.instance.ClosePopupWithoutTween(Qualetro.PopupType.lockPlayerInfo);
    }
}
