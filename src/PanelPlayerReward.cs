/*
 * Awards a character. Set grants it in storage at once and shows its picture and condition; OK
 * also makes it the current character, while Close keeps it owned without selecting it.
 */
using Qualetro;
using UnityEngine;

public class PanelPlayerReward : PopupBase
{
    //-- Editor Property
    [SerializeField]
    private UIButton btnOK = null;
    [SerializeField]
    private UIButton btnClose = null;
    [SerializeField]
    private UITexture texture = null;
    [SerializeField]
    private UILabel lblCondition = null;

    //-- Property
    private int playerID = -1;

    //-- PopupPanel Life Cycle
    public override void Init(Qualetro.PopupType _popupType)
    {
        base.Init(_popupType);

        EventDelegate.Set(btnOK.onClick, OnClick_OK);
        EventDelegate.Set(btnClose.onClick, OnClick_Close);
    }

    public void Set(int _playerID)
    {
        this.playerID = _playerID;
        texture.mainTexture = GameManager.instance.GetPlayerTexture(playerID);
        // The grant happens in Set, not on a button, so dismissing the popup does not undo it.
        UserStorage.AddRewardPlayer(playerID);
        lblCondition.text = GameManager.instance.GetPlayerRewardCondition(playerID);
    }

    //-- Button ButtonAction
    private void OnClick_OK()
    {
        UserStorage.CurPlayer = playerID;
        OnClick_Close();
    }

    private void OnClick_Close()
    {
        GameManager.instance.ClosePopupWithoutTween(Qualetro.PopupType.playerReward);
    }
}
