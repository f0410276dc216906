/*
 * Level selection screen: Init binds the first five select buttons to Level values 0 to 4. Each
 * Enter refreshes every button with that level's cleared-stage count and puzzle total.
 */
using System.Collections.Generic;
using UnityEngine;
using Qualetro;

public class SceneSelectLevel : SceneBase {
    [SerializeField] private UIButton btnPrev = null;
    [SerializeField] private UIButton btnShop = null;

    [SerializeField] private List<LevelSelectButton> selectButtons;

    public override void Init() {
        base.Init();

        int index;
        int levelCount = 5;
        // selectButtons needs at least five entries; index i becomes (Level)i.
        for (index = 0; index < levelCount; index++) {
            selectButtons[index].Init((Level)index);
        }

        EventDelegate.Set(btnPrev.onClick, OnClickPrev);
        EventDelegate.Set(btnShop.onClick, OnClickShop);
    }

    public override void Enter() {
        base.Enter();

        Level level = Level.none;
        int count = 5;
        int clearedStageNum = 0;
        int totalStageNum = 0;

        // Recomputed on each entry so that progress from the last play shows. For example, 7
        // cleared stages of 30 puzzles in level 1 gives selectButtons[1].Set(7, 30).
        for (int i = 0; i < count; i++) {
            level = (Level)i;
            clearedStageNum = SingletonMB<TableStage>.instance.GetClearedStageNum(level);
            totalStageNum = SingletonMB<TablePuzzle>.instance.GetPuzzelCount(level);
            selectButtons[i].Set(clearedStageNum, totalStageNum);
        }

        EventBusSystem.EventBus.Dispatch(GameEventType.ChangeScene, SceneType.SelectLevel);
    }

    private void OnClickPrev() {
        GameManager.instance.ChangeTo(SceneType.title);
    }

    private void OnClickShop() {
        GameManager.instance.OpenPopup(PopupType.shop);
    }
}
