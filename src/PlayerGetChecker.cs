/*
 * Shows reward popups for newly earned players one at a time. OpenPanel_NewPlayer pushes the IDs
 * from GetRewardPlayerIdList onto the stored player queue and then schedules one popup per queued
 * entry, including entries left from earlier runs. Each popup's close callback starts the next
 * one, and after the last one onEnd receives the number of popups scheduled. With an empty queue,
 * onEnd runs at once with 0.
 */
using System.Collections.Generic;
using UnityEngine;
using Qualetro;
using Qualetro.EventBusSystem;

public class PlayerGetChecker : MonoBehaviour
{
  private int rewardCount;
  private List<System.Action<int>> popupScheduler = new List<System.Action<int>>();
  private int curScheduleIndex = -1;
  private System.Action<int> onEnd = ( int _rewardCount ) => { };

  public void OpenPanel_NewPlayer( System.Action<int> _onEnd )
  {
    onEnd = _onEnd;
    curScheduleIndex = -1;
    popupScheduler.Clear();

    CheckNewPlayer();
    rewardCount = UserStorage.GetPlayerQueueCount();
    for ( int i = 0; i < rewardCount; i++ )
    {
      popupScheduler.Add( OpenPanel_PlayerReward );
    }

    PlayNextSchedule();
  }

  private void CheckNewPlayer()
  {
    var conditionMetPlayerList = GameManager.instance.GetRewardPlayerIdList();
    for ( int i = 0; i < conditionMetPlayerList.Count; i++ )
    {
      UserStorage.PushPlayerQueue( conditionMetPlayerList[ i ] );
    }
  }

  private void PlayNextSchedule()
  {
    curScheduleIndex++;
    if ( HasNoSchedule( curScheduleIndex ) )
    {
      curScheduleIndex = -1;
      onEnd( rewardCount );
      return;
    }

    // Pops one ID per popup, keeping the stored queue in step with the schedule.
    int playerID = UserStorage.PopPlayerQueue();
    popupScheduler[ curScheduleIndex ]( playerID );
  }

  private bool HasNoSchedule( int _scheduleIndex )
  {
    return popupScheduler.Count <= _scheduleIndex;
  }

  private void OpenPanel_PlayerReward( int _playerID )
  {
    var panelPlayerReward = GameManager.instance.OpenPopup( PopupType.playerReward, () =>
      {
        int nextIndex = curScheduleIndex + 1;
    // 다음 진행할 팝업이 없을 때 체크해야하는 이벤트, 리스너들 처리
    if ( HasNoSchedule( nextIndex ) )
        {
          // Dispatched only when the last popup closes, before PlayNextSchedule calls onEnd.
          EventBus.Dispatch<GameEventType>( GameEventType.CloseFinalPlayerRewardPanel );
        }

        PlayNextSchedule();
      } ) as PanelPlayerReward;

    // as yields null when the opened popup is not a PanelPlayerReward, and the player ID is then
    // not set.
    if ( null == panelPlayerReward )
    {
      return;
    }
    panelPlayerReward.Set( _playerID );
  }
} // PlayerGetChecker
