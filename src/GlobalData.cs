/*
 * Static state shared across scenes: the current level, the current stage and the day's attendance
 * flag, plus a theme whose setter dispatches ChangeTheme only when the value actually changes.
 */
using UnityEngine;
using Qualetro;

public static class GlobalData
{
  public static Level CurLevel { get; set; }
  public static int CurStageID { get; set; }
  public static bool Attendance { get; set; }

  private static BlockTheme theme = BlockTheme.none;
  public static BlockTheme Theme
  {
    get
    {
      return theme;
    }
    set
    {
      if ( theme != value )
      {
        theme = value;
        Qualetro.EventBusSystem.EventBus.Dispatch<GameEventType>( GameEventType.ChangeTheme, Theme );
      }
    }
  }
} // GlobalData
