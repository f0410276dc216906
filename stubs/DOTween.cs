// Stand-in for DOTween (DG.Tweening): virtual tweens and delayed calls that run on the engine
// stand-in's frame clock and call their callbacks when they step and end.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();
	public delegate void TweenCallback<in T>( T value );

	public class Tween
	{
		private static readonly List<Tween> running = new List<Tween>();
		internal float elapsed, delay, duration;
		internal bool ignoreTimeScale;
		internal TweenCallback onComplete;
		public bool active { get; private set; }

		internal Tween Begin()
		{
			if( running.Count == 0 ) Engine.OnFrame += StepAll;
			active = true;
			running.Add( this );
			return this;
		}
		private static void StepAll()
		{
			foreach( var t in running.ToArray() ) t.Step( t.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime );
		}
		private void Step( float dt )
		{
			elapsed += dt;
			if( elapsed < delay ) return;
			float f = duration <= 0f ? 1f : Mathf.Clamp01( ( elapsed - delay ) / duration );
			OnStep( f );
			if( f >= 1f ) { Kill(); onComplete?.Invoke(); }
		}
		internal virtual void OnStep( float f ) { }
		public void Kill( bool complete = false )
		{
			if( !active ) return;
			active = false;
			running.Remove( this );
			if( running.Count == 0 ) Engine.OnFrame -= StepAll;
			// DOTween's Kill(true) completes the tween before killing it, but this stub skips the
			// last step and only runs the completion callback.
			if( complete ) onComplete?.Invoke();
		}
		public Tween OnComplete( TweenCallback action ) { onComplete = action; return this; }
	}

	public static class TweenSettingsExtensions
	{
		public static T SetUpdate<T>( this T t, bool isIndependentUpdate ) where T : Tween { t.ignoreTimeScale = isIndependentUpdate; return t; }
	}

	public class Tweener : Tween
	{
		internal float from, to;
		internal TweenCallback<float> onValue;
		internal override void OnStep( float f ) { onValue?.Invoke( from + ( to - from ) * f ); }
	}

	public static class DOVirtual
	{
		public static Tweener Float( float from, float to, float duration, TweenCallback<float> onVirtualUpdate )
		{
			var t = new Tweener { from = from, to = to, duration = duration, onValue = onVirtualUpdate };
			t.Begin();
			return t;
		}
		public static Tween DelayedCall( float delay, TweenCallback callback, bool ignoreTimeScale = true )
		{
			var t = new Tween { delay = delay, ignoreTimeScale = ignoreTimeScale, onComplete = callback };
			t.Begin();
			return t;
		}
	}
}
