/*
 * Title screen play button. Init wires the click to a switch to the level select scene and hides
 * every plate. Set then shows only the plate for UserStorage.CurLevel, which must be a valid
 * index.
 */
using System.Collections.Generic;
using UnityEngine;
using Qualetro;

public class TitlePlayButton : MonoBehaviour
{
    [SerializeField] private List<GameObject> plates;
    [SerializeField] private UIButton btnPlay;

    public void Init()
    {
        EventDelegate.Set(btnPlay.onClick, OnClick_Play);
        for (int i = 0; i < plates.Count; i++)
        {
            plates[i].SetActive(false);
        }
    }

    public void Set()
    {
        for (int i = 0; i < plates.Count; i++)
        {
            plates[i].SetActive(false);
        }
        plates[UserStorage.CurLevel].SetActive(true);
    }

    private void OnClick_Play()
    {
        GameManager.instance.ChangeTo(SceneType.SelectLevel);
    }
}
