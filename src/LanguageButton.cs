/*
 * Button tied to one language string set in the inspector. After Init, a click passes that string
 * to the callback given to Init.
 */
using System;
using UnityEngine;
using Qualetro;

public class LanguageButton : MonoBehaviour
{
    [SerializeField] private string language = string.Empty;
    [SerializeField] private UIButton btnLanguage;

    private Action<string> onClick = (string _language) => { };

    public void Init(Action<string> _onClick)
    {
        onClick = _onClick;
        EventDelegate.Set(btnLanguage.onClick, OnClickBtn);
    }

    public string GetLanguage()
    {
        return language;
    }

    private void OnClickBtn()
    {
        onClick(language);
    }
}
