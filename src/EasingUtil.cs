/*
 * Curve math for animation: quadratic and cubic Bezier points, a frame-time spring blend factor
 * with float, Vector3 and Quaternion overloads, and easing functions. The easing functions take
 * (t, b, c, d), meaning elapsed time, start value, total change and duration, and move from about
 * b toward b+c as t goes from 0 to d. Each OutIn variant joins two halves: the Out curve covers
 * the first c/2 at double speed, then the In curve covers the rest starting from b+c/2. Punch and
 * the Sine family get their trigonometry from SinLookup, while Elastic uses Mathf.Sin.
 */
using UnityEngine;

/// <summary>
/// 자주 쓰는 이징함수 및 속도 계산 유틸리티
/// </summary>
public class EasingUtil
{
	/// <summary>
	/// Scales the normalized time t/d in [0,1] to [0, pi/2], which is a quarter sine wave.
	/// </summary>
	private readonly static float PI_HALF = Mathf.PI * 0.5f;
	
	public static Vector3 Bezier2( Vector3 _p1, Vector3 _p2, Vector3 _c1, float _t )
	{
		// Computes (1-t)^2 p1 + 2t(1-t) c1 + t^2 p2. It gives p1 at t=0 and p2 at t=1; c1 bends
		// the curve without lying on it, and at t=0.5 the result is 0.25p1 + 0.5c1 + 0.25p2.
		return ( ( 1-_t ) *( 1-_t ) * _p1 + 2 * _t * ( 1-_t ) * _c1 + _t * _t * _p2 );	
	}
	
	public static Vector3 Bezier3( Vector3 _p1, Vector3 _p2, Vector3 _c1, Vector3 _c2, float _t )
	{
		// Cubic Bezier in nested Horner form, equal to (1-t)^3 p1 + 3t(1-t)^2 c1 + 3t^2(1-t) c2 +
		// t^3 p2; the coefficients add up so that t=1 gives exactly p2.
		return ( ( ( ( -_p1 + 3 *( _c1 - _c2 ) + _p2 ) * _t + ( 3 * ( _p1 + _c2 ) - 6 * _c1 ) ) * _t + 3* ( _c1 - _p1 ) ) * _t + _p1 );
	}

	
	// Will perform a lerp to the specified value in a framerate-dependent manner.
	public static float SpringLerp( float _strength, float _deltaTime )
	{
		// Simulates the elapsed time as 1 ms steps, each closing 0.001*strength of the remaining
		// gap to 1, so the result is 1-(1-tick)^count. For example, strength 10 and deltaTime
		// 0.016 give 16 steps of 0.01 and about 0.149. A deltaTime under 0.0005 rounds to 0 steps
		// and returns 0.
		int count = Mathf.RoundToInt( _deltaTime * 1000f );
		float _tick = 0.001f * _strength;
		
		float _lastValue = 0f;
		float _currentValue = 1f;
		
		for( int i = 0 ; i < count ; i ++ )
			_lastValue = Mathf.Lerp( _lastValue, _currentValue, _tick );
	
		return _lastValue;
	}
	
	// Will perform a lerp to the specified value in a framerate-dependent manner.
	public static float SpringLerp( float _from, float _to, float _strength, float _deltaTime )
	{
		// The float, Vector3 and Quaternion overloads all blend by this same step-count factor, so
		// they converge at the same rate.
		return Mathf.Lerp( _from, _to, SpringLerp(_strength, _deltaTime) );
	}
	
	// Will perform a lerp to the specified value in a framerate-dependent manner.
	public static Vector3 SpringLerp( Vector3 _from, Vector3 _to, float _strength, float _deltaTime )
	{
		return Vector3.Lerp( _from, _to, SpringLerp( _strength, _deltaTime ) );
	}
	
	// Will perform a lerp to the specified quaternion in a framerate-dependent manner.
	public static Quaternion SpringLerp( Quaternion _from, Quaternion _to, float _strength, float _deltaTime )
	{
		return Quaternion.Slerp( _from, _to, SpringLerp( _strength, _deltaTime ) );
	}
	
	private static float Punch( float _t, float _b , float _c, float _d )
	{
		float _n = _t / _d;
		
		// Returns exactly 1 at the start and end of the normalized time.
		if( _n == 0 || _n == 1 )
		{
	         return 1;
		}
		
		float _p = 0.3f;
		// Asin(0) is 0, so this phase offset is zero and the sine starts at phase 0.
		float _s = _p / (2 * Mathf.PI) * Mathf.Asin(0);
		// A sine with a period of 0.3 normalized time, damped by 2^(-10n) and scaled by c,
		// oscillating around 1.
		return 1 + _c * Mathf.Pow(2, -10 * _n) * SinLookup.SinWithRadian( ( _n * 1 - _s ) * ( 2 *  Mathf.PI ) / _p );
	}
	
	//Linear 
	public static float Linear( float _t, float _b, float _c, float _d )
	{
		return _c * _t / _d + _b ; 
	}
	
	
	//Sine 
	public static float SineIn( float _t, float _b, float _c, float _d )
	{
		// cos(0)=1 gives b at t=0, and cos(pi/2)=0 gives b+c at t=d.
		return -_c * SinLookup.CosWithRadian(_t / _d * PI_HALF) + _c + _b;
	}
	
	public static float SineOut( float _t, float _b, float _c, float _d )
	{
		return _c * SinLookup.SinWithRadian(_t / _d * PI_HALF) + _b;
	}
	
	public static float SineInOut( float _t, float _b, float _c, float _d )
	{
		// A half cosine over [0, pi], running from b to b+c with the steepest slope at t=d/2.
		return -_c / 2 * (SinLookup.CosWithRadian( Mathf.PI * _t / _d) - 1) + _b;
	}
	
	public static float SineOutIn( float _t, float _b, float _c, float _d )
	{
		// Playing each half at double speed fits both halves into d; for example, t=0.75d maps to
		// 0.5d inside the second half.
		if (_t < _d / 2) return SineOut(_t * 2, _b, _c / 2, _d);
		return SineIn((_t * 2) - _d, _b + _c / 2, _c / 2, _d);	
	}
	
	//Quad
	public static float QuadIn( float _t, float _b, float _c, float _d )
	{
		_t /= _d;
		return _c * _t * _t + _b;
	}
	
	public static float QuadOut( float _t, float _b, float _c, float _d )
	{
		_t /= _d;
		return -_c * _t * (_t - 2) + _b;
	}
	
	public static float QuadInOut( float _t, float _b, float _c, float _d )
	{
		// Maps time to [0,2]. The first half eases in up to b+c/2; the second half, shifted to
		// [0,1] by the decrement, eases out to b+c, and the two halves meet at t=1.
		_t /= _d / 2;
		if (_t < 1) return _c / 2 * _t * _t + _b;
		_t--;
		return -_c / 2 * (_t * (_t - 2) - 1) + _b;
	}
	
	public static float QuadOutIn( float _t, float _b, float _c, float _d )
	{
		if (_t < _d / 2) return QuadOut(_t * 2, _b, _c / 2, _d);
		return QuadIn((_t * 2) - _d, _b + _c / 2, _c / 2, _d);	
	}

	//Cubic
	public static float CubicIn( float _t, float _b, float _c, float _d )
	{
		_t /= _d;
		return _c * _t * _t * _t + _b;
	}
	
	public static float CubicOut( float _t, float _b, float _c, float _d )
	{
		_t /= _d;
		// Shifts normalized time to [-1,0], so t^3+1 rises from 0 to 1 and slows toward the end.
		_t--;
		return _c * (_t * _t * _t + 1) + _b;
	}

	public static float CubicInOut( float _t, float _b, float _c, float _d )
	{
		_t /= _d / 2;
		if (_t < 1) return _c / 2 * _t * _t * _t + _b;
		// Maps the second half to [-1,0], so t^3+2 goes from 1 to 2 and the result ends at b+c.
		_t -= 2;
		return _c / 2 * (_t * _t * _t + 2) + _b;
	}

	public static float CubicOutIn( float _t, float _b, float _c, float _d )
	{
		if (_t < _d / 2) return CubicOut(_t * 2, _b, _c / 2, _d);
		return CubicIn((_t * 2) - _d, _b + _c / 2, _c / 2, _d);	
	}

	//Quart
	public static float QuartIn( float _t, float _b, float _c, float _d )
	{
		_t /= _d;
		return _c * _t * _t * _t * _t + _b;
	}
	
	public static float QuartOut( float _t, float _b, float _c, float _d )
	{
		_t /= _d;
		_t--;
		return - _c * (_t * _t * _t * _t - 1) + _b;
	}

	public static float QuartInOut( float _t, float _b, float _c, float _d )
	{
		_t /= _d / 2;
		if (_t < 1) return _c / 2 * _t * _t * _t * _t + _b;
		_t -= 2;
		return -_c / 2 * (_t * _t * _t * _t - 2) + _b;
	}

	public static float QuartOutIn( float _t, float _b, float _c, float _d )
	{
		if (_t < _d / 2) return QuartOut(_t * 2, _b, _c / 2, _d);
		return QuartIn((_t * 2) - _d, _b + _c / 2, _c / 2, _d);	
	}

	//Quint
	public static float QuintIn( float _t, float _b, float _c, float _d )
	{
		_t /= _d;
		return _c * _t * _t * _t * _t * _t + _b;
	}
	
	public static float QuintOut( float _t, float _b, float _c, float _d )
	{
		_t /= _d;
		_t--;
		return _c * (_t * _t * _t * _t * _t + 1) + _b;
	}

	public static float QuintInOut( float _t, float _b, float _c, float _d )
	{
		_t /= _d / 2;
		if (_t < 1) return _c / 2 * _t * _t * _t * _t * _t + _b;
		_t -= 2;
		return _c / 2 * (_t * _t * _t * _t * _t + 2) + _b;
	}

	public static float QuintOutIn( float _t, float _b, float _c, float _d )
	{
		if (_t < _d / 2) return QuintOut(_t * 2, _b, _c / 2, _d);
		return QuintIn((_t * 2) - _d, _b + _c / 2, _c / 2, _d);	
	}

	//Expo
	public static float ExpoIn( float _t, float _b, float _c, float _d )
	{
		// Never exactly b at t=0: 2^-10 leaves b + c/1024. In the same way, ExpoOut ends at b +
		// c(1 - 1/1024).
		return _c * Mathf.Pow(2, 10 * (_t / _d - 1)) + _b;
	}
	
	public static float ExpoOut( float _t, float _b, float _c, float _d )
	{
		return _c * (-Mathf.Pow(2, -10 * _t / _d) + 1) + _b;
	}

	public static float ExpoInOut( float _t, float _b, float _c, float _d )
	{
		_t /= _d / 2;
		if (_t < 1) return _c / 2 * Mathf.Pow(2, 10 * (_t - 1)) + _b;
		_t--;
		return _c / 2 * (-Mathf.Pow(2, -10 * _t) + 2) + _b;
	}

	public static float ExpoOutIn( float _t, float _b, float _c, float _d )
	{
		if (_t < _d / 2) return ExpoOut(_t * 2, _b, _c / 2, _d);
		return ExpoIn((_t * 2) - _d, _b + _c / 2, _c / 2, _d);	
	}

	//Circ
	public static float CircIn( float _t, float _b, float _c, float _d )
	{
		_t /= _d;
		// Needs t within [0,d]; outside that range 1-t^2 turns negative and Mathf.Sqrt returns
		// NaN.
		return -_c * (Mathf.Sqrt(1 - _t * _t) - 1) + _b;
	}
	
	public static float CircOut( float _t, float _b, float _c, float _d )
	{
		_t /= _d;
		_t--;
		return _c * Mathf.Sqrt(1 -_t * _t) + _b;
	}

	public static float CircInOut( float _t, float _b, float _c, float _d )
	{
		_t /= _d / 2;
		if (_t < 1) return -_c / 2 * (Mathf.Sqrt(1 - _t * _t) - 1) + _b;
		_t -= 2;
		return _c / 2 * (Mathf.Sqrt(1 - _t * _t) + 1) + _b;
	}

	public static float CircOutIn( float _t, float _b, float _c, float _d )
	{
		if (_t < _d / 2) return CircOut(_t * 2, _b, _c / 2, _d);
		return CircIn((_t * 2) - _d, _b + _c / 2, _c / 2, _d);	
	}

	//Back
	public static float BackOut( float _t, float _b, float _c, float _d )
	{
		float _s = _c;
		_t = (_t / _d) - 1;
		// The overshoot constant: BackOut goes past b+c by about 10% of c before settling, and
		// BackIn dips below b by the same amount.
		float _b2 = 1.70158f;
		return _s * ((_t) * _t * ((_b2 + 1) * _t + _b2) + 1) + _b;
	}
	
	public static float BackIn( float _t, float _b, float _c, float _d )
	{
		float _s = _c;
		_t /= _d;
		float _b2 = 1.70158f;
		return _s * (_t) * _t * ((_b2 + 1) * _t - _b2) + _b;
	}

	public static float BackInOut( float _t, float _b, float _c, float _d )
	{
		float _s = 1.70158f;
		if ((_t = _t / (_d / 2)) < 1) 
		{
			// The constant is multiplied by 1.525 inside the expression, and since only one branch
			// runs per call it is scaled exactly once.
			return _c / 2 * (_t * _t * (((_s *= (1.525f)) + 1) * _t - _s)) + _b;
		}
		return _c / 2 * ((_t -= 2) * _t * (((_s *= (1.525f)) + 1) * _t + _s) + 2) + _b;
	}

	public static float BackOutIn( float _t, float _b, float _c, float _d )
	{
		if (_t < (_d / 2)) return BackOut(_t * 2, _b, _c / 2, _d);
		return BackIn((_t * 2) - _d, _b + _c / 2, _c / 2, _d);	
	}

	// Bounce
	public static float BounceOut( float _t, float _b, float _c, float _d )
	{
		// Normalizes t and splits [0,1] at 1/2.75, 2/2.75 and 2.5/2.75 into four parabolic arcs.
		// 7.5625 is 2.75^2, so the first arc reaches exactly 1 at 1/2.75.
		if ((_t /= _d) < (1 / 2.75f))
		{
			return _c * (7.5625f * _t * _t) + _b;
		}
		else if (_t < (2 / 2.75f))
		{
			// Each later arc touches 1 at both of its ends and dips to its constant in the middle
			// (0.75, then 0.9375, then 0.984375), giving ever smaller bounces.
			return _c * (7.5625f * (_t -= (1.5f / 2.75f)) * _t + 0.75f) + _b;
		}
		else if (_t < (2.5f / 2.75f))
		{
			return _c * (7.5625f * (_t -= (2.25f / 2.75f)) * _t + 0.9375f) + _b;
		}
		else 
		{
			return _c * (7.5625f * (_t -= (2.625f / 2.75f)) * _t + 0.984375f) + _b;
		}
	}
		
	public static float BounceIn( float _t, float _b, float _c, float _d )
	{
		// Time-mirrors BounceOut, so the bounces happen at the start and the curve lands smoothly
		// on b+c.
		return _c - BounceOut(_d - _t, 0, _c, _d) + _b;
	}
	
	public static float BounceInOut( float _t, float _b, float _c, float _d )
	{
		// Each half bounces over c/2, and the second half adds c*0.5 so it continues from the
		// midpoint.
		if (_t < _d / 2) return BounceIn(_t * 2, 0, _c, _d) * 0.5f + _b;
		return BounceOut(_t * 2 - _d, 0, _c, _d) * .5f + _c * 0.5f + _b;
	}
	
	public static float BounceOutIn( float _t, float _b, float _c, float _d )
	{
		if (_t < _d / 2) return BounceOut(_t * 2, _b, _c / 2, _d);
		return BounceIn((_t * 2) - _d, _b + _c / 2, _c / 2, _d);	
	}

	// Elastic
	public static float ElasticOut( float _t, float _b, float _c, float _d )
	{
		// Returns exactly b+c at the end. The period is 0.3d and the phase offset p/4 makes the
		// sine -1 at t=0, so the curve starts at b.
		if ((_t /= _d) == 1) return _b + _c; 
		float _p = _d * 0.3f;
		float _s = _p / 4;
		float _elasticOut = _c * Mathf.Pow(2, -10 * _t) * Mathf.Sin( ( _t * _d - _s ) * ( 2 * Mathf.PI ) / _p ) + _c + _b; 
		return _elasticOut;
	}
	
	public static float ElasticIn( float _t, float _b, float _c, float _d )
	{
		if ((_t /= _d) == 1) return _b + _c; 
		float _p = _d * 0.3f;
		float _s = _p / 4;
		// The _t -= 1 inside Pow runs before the Sin argument is evaluated, so the Sin also sees
		// the shifted time.
		return - ( _c * Mathf.Pow(2, 10 * (_t -= 1)) * Mathf.Sin( ( _t * _d - _s ) * ( 2 * Mathf.PI ) / _p ) ) + _b;
	}

	public static float ElasticInOut( float _t, float _b, float _c, float _d )
	{
		if ((_t /= _d / 2) == 2) return _b + _c;
		// Uses a longer period (0.45d) than the one-sided versions, and each half contributes half
		// of c.
		float _p = _d * ( 0.3f * 1.5f );
		float _s = _p / 4;
		if (_t < 1) return -0.5f*(_c * Mathf.Pow(2, 10 * (_t -= 1)) * Mathf.Sin( ( _t * _d - _s ) * ( 2 * Mathf.PI ) / _p )) + _b;
		return _c * Mathf.Pow(2, -10 * (_t -= 1)) * Mathf.Sin( ( _t * _d - _s ) * ( 2 * Mathf.PI ) / _p ) * 0.5f + _c + _b;
	}

	public static float ElasticOutIn( float _t, float _b, float _c, float _d )
	{
		if (_t < _d / 2) return ElasticOut(_t * 2, _b, _c / 2, _d);
		return ElasticIn((_t * 2) - _d, _b + _c / 2, _c / 2, _d);	
	}
}
