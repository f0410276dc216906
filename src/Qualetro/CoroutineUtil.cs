/*
 * Keeps one shared, preallocated instance each of end-of-frame, 0.1-second and 0.5-second yield
 * instructions, which coroutines can reuse instead of allocating new ones.
 */
using UnityEngine;

namespace Qualetro
{			
	/// <summary>
	/// 자주 쓰는 Coroutine객체를 캐싱하는 기능
	/// </summary>
	public sealed class CoroutineUtil
	{
		public readonly static WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame( );	
		public readonly static WaitForSeconds waitForMilliseconds100 = new WaitForSeconds( 0.1f );
		public readonly static WaitForSeconds waitForMilliseconds500 = new WaitForSeconds( 0.5f );
	}
}
