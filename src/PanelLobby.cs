/*
 * Binds the five lobby buttons to handlers that each write their own name to the Unity log. It is
 * a plain MonoBehaviour, so nothing is bound until a caller runs Init.
 */
using UnityEngine;

public class PanelLobby : MonoBehaviour
{
    //-- Editor Property
    [SerializeField]
    private UIButton btnPlay = null;
    [SerializeField]
    private UIButton btnAchievement = null;
    [SerializeField]
    private UIButton btnSettings = null;
    [SerializeField]
    private UIButton btnShop = null;
    [SerializeField]
    private UIButton btnReview = null;

    //-- Lobby Life Cycle
    public void Init()
    {
        // EventDelegate.Set replaces any existing delegates, so calling Init again does not stack
        // handlers.
        EventDelegate.Set(btnPlay.onClick, OnClick_Play);
        EventDelegate.Set(btnAchievement.onClick, OnClick_Achievement);
        EventDelegate.Set(btnSettings.onClick, OnClick_Settings);
        EventDelegate.Set(btnShop.onClick, OnClick_Shop);
        EventDelegate.Set(btnReview.onClick, OnClick_Review);
    }

    //-- Button Action
    private void OnClick_Play()
    {
        Debug.Log("OnClick_Play");
    }

    private void OnClick_Achievement()
    {
        Debug.Log("OnClick_Achievement");
    }

    private void OnClick_Settings()
    {
        Debug.Log("OnClick_Settings");
    }

    private void OnClick_Shop()
    {
        Debug.Log("OnClick_Shop");
    }

    private void OnClick_Review()
    {
        Debug.Log("OnClick_Review");
    }
}
