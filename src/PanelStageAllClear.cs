/*
 * Popup shown when a level is fully cleared. On open it shows the mark for the current level, the
 * level's display name and a stage count. Its close button shuts it without a tween.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Qualetro;

public class PanelStageAllClear : PopupBase
{
    [SerializeField] private UIButton btnClose;
    [SerializeField] private List<GameObject> levelMarks;
    [SerializeField] private UILabel lblLevel;
    [SerializeField] private UILabel lblStage;

    public override void Init(PopupType _popupType)
    {
        base.Init(_popupType);
        EventDelegate.Set(btnClose.onClick, OnClick_Cancel);
    }

    public override void Open(Action _onFinishOpening, Action _onClose)
    {
        base.Open(_onFinishOpening, _onClose);
        SetLevelMark();
        SetLevelName();
        SetStage();
    }

    private void SetLevelMark()
    {
        for (int i = 0; i < levelMarks.Count; i++)
        {
            levelMarks[i].SetActive(false);
        }
        // The played level's mark shows, as its name and stage count do; every other mark stays
        // hidden.
        levelMarks[(int)GlobalData.CurLevel].SetActive(true);
    }

    private void SetLevelName()
    {
        lblLevel.text = GameManager.instance.GetLevelString(GlobalData.CurLevel);
    }

    private void SetStage()
    {
        int stage = SingletonMB<TablePuzzle>.instance.GetPuzzelCount(GlobalData.CurLevel);
        // Both sides show the puzzle count because every stage is cleared, so a level with 12
        // puzzles reads "12 / 12".
        lblStage.text = string.Format("{0} / {1}", stage, stage);
    }

    private void OnClick_Cancel()
    {
        GameManager.instance.ClosePopupWithoutTween(PopupType.StageAllClear);
    }
}
