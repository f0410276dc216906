/*
 * Counts ClearLevel events from the event bus and lets HandleCrossPromotion reset the count once
 * enough levels are cleared. Counting starts only after Init subscribes.
 */
using UnityEngine;
using Qualetro;
using Qualetro.EventBusSystem;

public class CrossPromotePlayControl : MonoBehaviour
{
    #region Field

    [SerializeField]
    private CrossPromoteControl crossPromote;

    private readonly int STAGE_COUNT_FOR_PLAYING = 5;

    private int clearStageNum = 0;
    private bool showVideo = false;

    #endregion

    #region Method

    public void Init()
    {
        EventBus.Subscribe<GameEventType>(OnGameEvent);

        crossPromote.Init();
    }

    /// <summary>
    /// With 5 or more clears the count returns to 0. With 4, a call leaves it at 4, so later clears
    /// keep adding to it.
    /// </summary>
    public void HandleCrossPromotion()
    {
        if (CanPlay())
        {
            clearStageNum = 0;
        }
    }

    public void HideCrossPromotion()
    {
    }

    public void Pause() { }
    public void Resume() { }

    #endregion

    #region Function

    bool CanPlay()
    {
        return STAGE_COUNT_FOR_PLAYING <= clearStageNum;
    }

    #endregion

    #region Event Handler

    void OnGameEvent(GameEventType _e)
    {
        if (_e == GameEventType.ClearLevel)
        {
            clearStageNum++;
        }
    }

    #endregion
}
