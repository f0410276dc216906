using UnityEngine;


using DG.Tweening;

namespace Qualetro
{	
	/// <summary>
	/// DOTween의 복잡한 객체생성 절차를 제거하는 유틸
	/// </summary>
	public sealed class DOTweenUtil
	{	
		static TweenCallback<float> wp = null;
		
		public static Tweener DOTimeScale( float timeScale, float duration )
		{
			return DOVirtual.Float(Time.timeScale, timeScale, duration, delegate( float v ) 
			{
				 Time.timeScale = v;	
			}).SetUpdate( true ); 
		}	
	
		/// <summary>
		/// 새로운 Tween 오브젝트를 반환받을 수 있다.
		/// </summary>
		public static Tween DelayedCall
		(
			float delay,
			TweenCallback func
		)
		{
			return DOVirtual.DelayedCall(delay, func, true);
		}		
	}	
}
