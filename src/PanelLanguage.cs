/*
 * Lists the language buttons, each reporting its language through a callback, and keeps a marker
 * under the one that matches the stored language. Choosing a language stores it, sets up fonts for
 * it and moves the marker.
 */
using System.Collections.Generic;
using UnityEngine;

public class PanelLanguage : PopupBase
{
    //- Editor Property
    [SerializeField]
    private UIButton btnClose = null;
    [SerializeField]
    private List<LanguageButton> btnLanguageList = null;

    [SerializeField]
    private Transform selectMark = null;

    //-- PopupPanel Life cycle
    public override void Init(Qualetro.PopupType _popupType)
    {
        base.Init(_popupType);

        EventDelegate.Set(btnClose.onClick, OnClick_Close);

        InitLanguageButton();
    }

    private void InitLanguageButton()
    {
        for (int i = 0; i < btnLanguageList.Count; i++)
        {
            btnLanguageList[i].Init(OnClick_Language);
        }
        UpdateSelectMark();
    }

    //-- Property
    private void UpdateSelectMark()
    {
        var currLangButton = FindLanguageButton(UserStorage.Language);
        // Requires a button whose language equals UserStorage.Language, since Find yields null
        // otherwise; reparenting and then zeroing the local position centers the marker on that
        // button.
        selectMark.parent = currLangButton.transform;
        selectMark.localPosition = Vector3.zero;
    }

    private LanguageButton FindLanguageButton(string _language)
    {
        return btnLanguageList.Find((LanguageButton e) => { return e.GetLanguage() == _language; });
    }

    //-- Button Action
    private void OnClick_Close()
    {
        GameManager.instance.ClosePopupWithoutTween(Qualetro.PopupType.language);
    }

    private void OnClick_Language(string _language)
    {
        UserStorage.Language = _language;
        G.SetupFonts(_language);

        UpdateSelectMark();
    }
}
