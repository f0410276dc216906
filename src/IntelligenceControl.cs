/*
 * Keeps a serialized list of per-level min and max values. Each entry can split its range into
 * evenly spaced thresholds: two for one list, and one per ScoreType for the other.
 */
using System.Collections.Generic;
using UnityEngine;
using Qualetro;

public class IntelligenceControl : MonoBehaviour
{
  [System.Serializable]
  private class IntelligenceInfo
  {
    enum ScoreType { Low, Normal, High, Count }
    readonly int MIN_STEP_COUNT = 2;

    private Level level = Level.none;

    [SerializeField] private int min;
    [SerializeField] private int max;

    List<int> minSteps = null;
    List<int> scoreSteps = null;

    /// <summary>
    /// Stores the level and then builds both threshold lists from the serialized min and max; both
    /// lists stay null until this runs.
    /// </summary>
    public void Init( Level _level )
    {
      level = _level;
      InitMinSteps();
      InitScoreSteps();
    }

    public void SetIntelligence( int _stageID, GameClearResult _clearResult )
    {
    }

    public int GetTotalIntelligence()
    {
      return 0;
    }

    private void InitMinSteps()
    {
      minSteps = CreateSteps( min, max, MIN_STEP_COUNT );
    }

    private void InitScoreSteps()
    {
      // ScoreType.Count is 3, giving one threshold each for Low, Normal and High.
      scoreSteps = CreateSteps( min, max, (int)ScoreType.Count );
    }

    /// <summary>
    /// The width is (max − min) / stepCount truncated toward zero, and the list begins at min, so
    /// max itself never appears: min 10, max 20 and 3 steps give width 3 and the values 10, 13, 16.
    /// </summary>
    private List<int> CreateSteps( int _min, int _max, int _stepCount )
    {
      List<int> result = new List<int>();

      int stepRange = (int)System.Math.Truncate( (float)( _max - _min ) / _stepCount );
      int steps = _min;

      for ( int i = 0; i < _stepCount; i++ )
      {
        result.Add( steps );
        steps += stepRange;
      }

      return result;
    }

    private int GetMin( int _stageID )
    {
      return 0;
    }

    private int CalcIntelligence( int _stageID, GameClearResult _clearResult )
    {
      return 0;
    }
  }

  [SerializeField]
  private List<IntelligenceInfo> intelligenceInfos = null;

  public void Init()
  {
  }
}  // IntelligenceControl 
