/*
 * One character slot. Set stores the ID and callback, then shows the unlocked or locked portrait,
 * the matching button and the select mark. A locked slot shows reward progress, and clicking it
 * opens a lock info popup for its ID. An unlocked slot reports itself through onSelect when
 * clicked. Marking a slot also reports it, which lets the scroll view learn which slot holds the
 * current player.
 */
using System;
using UnityEngine;
using Qualetro;

public class PlayerSelectButton : MonoBehaviour
{
    [SerializeField] private UIButton btnLock;
    [SerializeField] private UIButton btnUnlock;
    [SerializeField] private UITexture texPlayer;
    [SerializeField] private UITexture texPlayerLock;
    [SerializeField] private GameObject selectMark;
    [SerializeField] private UISprite spriteLock;

    private int playerID = -1;
    private Action<PlayerSelectButton> onSelect = (PlayerSelectButton PlayerSelectButton) => { };

    public void Set(int _id, int _curPlayerID, Action<PlayerSelectButton> _onSelect)
    {
        playerID = _id;
        onSelect = _onSelect;

        SetImage(_id);
        SetLockInfo(_id);
        SetSelectMark(_curPlayerID);
    }

    public int GetPlayerID()
    {
        return playerID;
    }

    public void SetSelectMark(int _curPlayerID)
    {
        bool markActive = playerID == _curPlayerID;
        selectMark.SetActive(markActive);

        // The owner's handler marks the slot again, so it must stop on an unchanged ID to avoid
        // endless re-entry.
        if (markActive)
        {
            onSelect(this);
        }
    }

    private void Awake()
    {
        EventDelegate.Set(btnLock.onClick, OnClick_Lock);
        EventDelegate.Set(btnUnlock.onClick, OnClick_Unlock);
    }

    private void SetImage(int _id)
    {
        bool unlocked = GameManager.instance.HasPlayer(_id);
        texPlayer.gameObject.SetActive(false);
        texPlayerLock.gameObject.SetActive(false);

        if (unlocked)
        {
            texPlayer.gameObject.SetActive(true);
            texPlayer.mainTexture = GameManager.instance.GetPlayerTexture(_id);
        }
        else
        {
            texPlayerLock.gameObject.SetActive(true);
            texPlayerLock.mainTexture = GameManager.instance.GetPlayerTexture(_id);
        }
    }

    private void SetLockInfo(int _id)
    {
        bool unlocked = GameManager.instance.HasPlayer(_id);
        btnLock.gameObject.SetActive(!unlocked);
        btnUnlock.gameObject.SetActive(unlocked);

        if (!unlocked)
        {
            // Only locked slots get a fill. The reward rate is used directly as NGUI's 0 to 1 fill
            // amount.
            spriteLock.fillAmount = GameManager.instance.GetPlayerRewardProcessRate(_id);
        }
    }

    private void OnClick_Lock()
    {
        PanelLockPlayerInfo info = GameManager.instance.OpenPopup(PopupType.lockPlayerInfo) as PanelLockPlayerInfo;
        // The as cast yields null when the opened popup is not a PanelLockPlayerInfo, and then
        // nothing is set.
        if (null == info)
        {
            return;
        }

        info.Set(playerID);
    }
    private void OnClick_Unlock()
    {
        onSelect(this);
    }
}
