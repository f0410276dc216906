/*
 * Animates a UILabel so it counts from its current value toward a target, one step per frame, and
 * shows the rounded value with thousands separators. Every Plus overload ends in the four-argument
 * one. That overload stops any running count and adds the amount to the target, so quick repeated
 * calls accumulate while cur carries on from where it stopped. Non-negative amounts count up and
 * can pause at given thresholds; negative amounts count down.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NumberPlusActor : MonoBehaviour
{
  [SerializeField]
  UILabel lblNumber;

  readonly float DELAY = 0.5f;
  readonly float DEFAULT_DURATION = 0.8f;
  float from;
  float to;
  float cur;
  float duration;
  Coroutine coroutineUpdateNumber;

  System.Action onEnd = () => { };

  public void Init( float _from )
  {
    from = _from;
    to = from;
    cur = from;
    SetNumberDirectly( cur );
  }

  public void Plus( float _plusNum )
  {
    Plus( _plusNum, DEFAULT_DURATION, () => { } );
  }
  public void Plus( float _plusNum, System.Action _onEnd )
  {
    Plus( _plusNum, DEFAULT_DURATION, _onEnd );
  }
  public void Plus( float _plusNum, float _duration, System.Action _onEnd )
  {
    Plus( _plusNum, _duration, null, _onEnd );
  }
  public void Plus( float _plusNum, float _duration, List<int> _delayNums, System.Action _onEnd )
  {
    Stop();
    to += _plusNum;
    duration = _duration;
    onEnd = _onEnd;
    if ( 0f <= _plusNum )
    {
      coroutineUpdateNumber = StartCoroutine( UpdatePlus( _delayNums ) );
    }
    else
    {
      coroutineUpdateNumber = StartCoroutine( UpdateMinus() );
    }
  }

  /// <summary>
  /// Leaves cur and to as they are, so a later Plus continues from the stopped value.
  /// </summary>
  public void Stop()
  {
    if ( null != coroutineUpdateNumber )
    {
      StopCoroutine( coroutineUpdateNumber );
    }
  }

  public void SetNumberDirectly( float _num )
  {
    lblNumber.text = $"{Mathf.RoundToInt( _num ).ToString( "N0" )}";
  }

  public float GetCurNumber()
  {
    return cur;
  }

  private IEnumerator UpdatePlus( List<int> _delayNums )
  {
    // The per-frame increment spreads the remaining distance over duration, using the first
    // frame's deltaTime: 100 left, 0.8 s and 0.02 s frames give 40 frames of 2.5.
    float _step = ( to - cur ) / ( duration / Time.deltaTime );
    bool _delay = false;
    int _delayNumIndex = -1;
    // Starts at the first threshold above cur; if no threshold is above it, pausing is turned off.
    if ( null != _delayNums )
    {
      for ( int i = 0; i < _delayNums.Count; i++ )
      {
        if ( cur < _delayNums[ i ] )
        {
          _delayNumIndex = i;
          break;
        }
      }
      if ( _delayNumIndex == -1 )
      {
        _delayNums = null;
      }
    }
    while ( true )
    {
      if ( cur == to )
      {
        onEnd();
        break;
      }
      else
      {
        cur += _step;

        if ( null != _delayNums )
        {
          // Reaching a threshold snaps the value onto it and holds for DELAY seconds before moving
          // on to the next one; counting from 0 to 100 with thresholds 30 and 60 pauses on both.
          if ( _delayNums[ _delayNumIndex ] <= cur )
          {
            cur = _delayNums[ _delayNumIndex ];
            _delay = true;
            if ( _delayNumIndex == _delayNums.Count - 1 )
            {
              _delayNums = null;
            }
            else
            {
              _delayNumIndex++;
            }
          }
        }

        // The clamp makes the next pass see cur == to exactly and call onEnd.
        if ( to < cur )
        {
          cur = to;
        }

        SetNumberDirectly( cur );
        if ( _delay )
        {
          yield return new WaitForSeconds( DELAY );
          _delay = false;
        }
        yield return null;
      }
    }
  }

  private IEnumerator UpdateMinus()
  {
    float _step = ( to - cur ) / ( duration / Time.deltaTime );
    while ( true )
    {
      if ( cur == to )
      {
        onEnd();
        break;
      }
      else
      {
        // A step that would pass the target stops on it, and onEnd fires on the following frame.
        if ( to < cur )
        {
          cur = Mathf.Max( cur + _step, to );
        }
        else
        {
          cur = to;
        }
        SetNumberDirectly( cur );
        yield return null;
      }
    }
  }
} // NumberPlusActor
