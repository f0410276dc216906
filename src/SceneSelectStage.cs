/*
 * Stage selection for the level in GlobalData.CurLevel. Enter fills the level name, cleared-stage
 * and star labels, then shows only that level's scroll view. Each of the five scroll views is
 * filled with data on its first visit and only refreshed on later ones, as tracked by initStates.
 */
using System.Collections.Generic;
using UnityEngine;
using Qualetro;

public class SceneSelectStage : SceneBase {
    [SerializeField] private UIButton btnPrev = null;
    [SerializeField] private UIButton btnShop = null;

    [SerializeField] private UILabel lblLevel = null;
    [SerializeField] private UILabel lblClearStage = null;
    [SerializeField] private UILabel lblStar = null;

    [SerializeField] private List<StageScrollView> stageScrollViews = null;
    /// <summary>
    /// One flag per scroll view, indexed by the Level value; false until that view has had
    /// SetDatas.
    /// </summary>
    private List<bool> initStates = null;
    
    public override void Init() {
        base.Init();

        EventDelegate.Set(btnPrev.onClick, OnClickPrev);
        EventDelegate.Set(btnShop.onClick, OnClickShop);

        InitStageScrollViews();
    }

    public override void Enter() {
        base.Enter();

        SetLevel();
        SetClearStage();
        SetStars();
        SetScrollView();
        
        EventBusSystem.EventBus.Dispatch(GameEventType.ChangeScene, SceneType.SelectStage);
    }

    public override void Exit() {
        base.Exit();
    }

    private void InitStageScrollViews() {
        initStates = new List<bool>();
        // Assumes stageScrollViews has at least five entries. initStates gets exactly five flags,
        // so CurLevel must cast to 0 to 4.
        int count = 5;
        for (int i = 0; i < count; i++) {
            initStates.Add(false);
            stageScrollViews[i].Init();
        }
    }

    private void SetLevel() {
        lblLevel.text = GameManager.instance.GetLevelString(GlobalData.CurLevel);
    }

    private void SetClearStage() {
        int clearedStageNum = SingletonMB<TableStage>.instance.GetClearedStageNum(GlobalData.CurLevel);
        int totalStageNum = SingletonMB<TablePuzzle>.instance.GetPuzzelCount(GlobalData.CurLevel);
        // Shown without spaces, for example 12/30, while the star label uses the form 12 / 60.
        lblClearStage.text = string.Format("{0}/{1}", clearedStageNum, totalStageNum);
    }

    private void SetScrollView() {
        int stageScrollViewCount = stageScrollViews.Count;
        for (int i = 0; i < stageScrollViewCount; i++) {
            stageScrollViews[i].gameObject.SetActive(false);
        }
        // All views are hidden first so that only the current level's view stays visible.
        stageScrollViews[(int)GlobalData.CurLevel].gameObject.SetActive(true);

        // A level's first entry builds its items with SetDatas; later entries reuse them and only
        // call UpdateAllItem.
        if (!initStates[(int)GlobalData.CurLevel]) {
            stageScrollViews[(int)GlobalData.CurLevel].SetDatas();
            initStates[(int)GlobalData.CurLevel] = true;
        } else {
            stageScrollViews[(int)GlobalData.CurLevel].UpdateAllItem();
        }
    }

    private void SetStars() {
        int myStarCount = SingletonMB<TableStage>.instance.GetTotalMyStarNum(GlobalData.CurLevel);
        int totalStarCount = SingletonMB<TableStage>.instance.GetTotalStarNum(GlobalData.CurLevel);
        lblStar.text = string.Format("{0} / {1}", myStarCount, totalStarCount);
    }

    private void OnClickPrev() {
        GameManager.instance.ChangeTo(SceneType.SelectLevel);
    }

    private void OnClickShop() {
        GameManager.instance.OpenPopup(PopupType.shop);
    }
}
