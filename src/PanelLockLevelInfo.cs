/*
 * Explains why a level is locked. Set shows the level's localized name and image, indexed by the
 * level's integer value, and compares the stars that unlock it with the stars the user has, as
 * text and as a progress bar.
 */
using System.Collections.Generic;
using UnityEngine;
using Qualetro.EventBusSystem;

public class PanelLockLevelInfo : PopupBase
{
    //-- Editor Property
    [SerializeField]
    private UIButton btnClose = null;
    [SerializeField]
    private UILabel lblLevelName = null;
    [SerializeField]
    private UILabel lblCondition = null;
    [SerializeField]
    private UILabel lblConditionState = null;
    [SerializeField]
    private UIProgressBar conditionBar = null;
    [SerializeField]
    private List<GameObject> levelImages = null;

    private List<string> levelNames = null;
    
    //-- PopupPanel Life cycle
    public override void Init(Qualetro.PopupType _popupType)
    {
        base.Init(_popupType);

        EventDelegate.Set(btnClose.onClick, OnClick_Close);
        InitLevelNames();
    }

    public void Set(Qualetro.Level _level)
    {
        SetLevelName(_level);
        SetLevelImage(_level);
        SetCondition(_level);
    }

    private void InitLevelNames()
    {
        // There are five keys, so only levels 0 to 4 are accepted, and the order must match the
        // enum and levelImages.
        string[] names =
        {
            "PS_UI_0011", "PS_UI_0012", "PS_UI_0013", "PS_UI_0014", "PS_UI_0015"
        };
        levelNames = new List<string>(names);
    }

    private void SetLevelName(Qualetro.Level _level)
    {
        lblLevelName.text = Localization.Get(levelNames[ConvertToIndex(_level)]);
    }

    private void SetLevelImage(Qualetro.Level _level)
    {
        for (int i = 0; i < levelImages.Count; i++)
        {
            levelImages[i].SetActive(false);
        }
        
        levelImages[ConvertToIndex(_level)].SetActive(true);
    }

    private void SetCondition(Qualetro.Level _level)
    {
        // The required count comes from GameManager, and the owned count comes from
        // UserStorage.TotalStar.
        var neededStarCount = GameManager.instance.GetNeededStarCountForLevelOpen(_level);
        lblCondition.text = string.Format(Localization.Get("PS_UI_0030"), neededStarCount);
        var myStarCount = UserStorage.TotalStar;
        lblConditionState.text = string.Format("({0} / {1})", myStarCount, neededStarCount);
        // Cast to float first, because integer division would give 0 for any partial count; 12 of
        // 30 stars shows "(12 / 30)" and a bar of 0.4.
        conditionBar.value = ((float)myStarCount / neededStarCount);
    }

    //-- Property
    private int ConvertToIndex(Qualetro.Level _level)
    {
        return (int)_level;
    }

    //-- ButtonAction
    private void OnClick_Close()
    {
        GameManager.instance.ClosePopupWithoutTween(_popupType);
    }
}
