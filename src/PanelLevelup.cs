/*
 * Shows a level-up notice. Set picks the localized name and the image for a level, both indexed by
 * the level's integer value, and the button closes the popup.
 */
using System.Collections.Generic;
using UnityEngine;

public class PanelLevelup : PopupBase
{
    //-- Editor Property
    [SerializeField]
    private UIButton btnClose = null;
    [SerializeField]
    private UILabel lblDesc = null;
    [SerializeField]
    private List<GameObject> levelImages = null;

    private List<string> levelNames = null;
    private string _descFormat = string.Empty;

    //-- PopupPanel Life cycle
    public override void Init(Qualetro.PopupType _popupType)
    {
        base.Init(_popupType);

        EventDelegate.Set(btnClose.onClick, OnClick_OK);

        _descFormat = Localization.Get("PS_UI_0031");
        InitLevelNames();
    }

    public void Set(Qualetro.Level _level)
    {
        SetLevelName(_level);
        SetLevelImage(_level);
    }


    private void InitLevelNames()
    {
        // There are five keys, so Set accepts only levels whose integer value is 0 to 4, and their
        // order must match the enum.
        string[] names =
        {
            "PS_UI_0011", "PS_UI_0012", "PS_UI_0013", "PS_UI_0014", "PS_UI_0015"
        };
        levelNames = new List<string>(names);
    }

    private void SetLevelImage(Qualetro.Level _level)
    {
        for (int i = 0; i < levelImages.Count; i++)
        {
            levelImages[i].SetActive(false);
        }

        // levelImages must follow the same order as the enum and the name keys.
        levelImages[ConvertToIndex(_level)].SetActive(true);
    }

    private void SetLevelName(Qualetro.Level _level)
    {
        lblDesc.text = Localization.Get(levelNames[ConvertToIndex(_level)]);
    }

    //-- Property
    private int ConvertToIndex(Qualetro.Level _level)
    {
        return (int)_level;
    }

    //-- Button Action
    private void OnClick_OK()
    {
        // popupType is the value stored by base.Init.
        GameManager.instance.ClosePopupWithoutTween(_popupType);
    }
}
