// Stand-in for the Unity engine's math types (Vector2/3, Quaternion, Color, Rect, Bounds, Mathf).
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3( float x, float y, float z = 0f ) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3( 0, 0, 0 ); } }
		public static Vector3 one { get { return new Vector3( 1, 1, 1 ); } }
		public static Vector3 up { get { return new Vector3( 0, 1, 0 ); } }
		public static Vector3 right { get { return new Vector3( 1, 0, 0 ); } }
		public float magnitude { get { return (float)Math.Sqrt( x * x + y * y + z * z ); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static Vector3 operator +( Vector3 a, Vector3 b ) { return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z ); }
		public static Vector3 operator -( Vector3 a, Vector3 b ) { return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z ); }
		public static Vector3 operator -( Vector3 a ) { return new Vector3( -a.x, -a.y, -a.z ); }
		public static Vector3 operator *( Vector3 a, float d ) { return new Vector3( a.x * d, a.y * d, a.z * d ); }
		public static Vector3 operator *( float d, Vector3 a ) { return a * d; }
		public static Vector3 operator /( Vector3 a, float d ) { return new Vector3( a.x / d, a.y / d, a.z / d ); }
		public static bool operator ==( Vector3 a, Vector3 b ) { return ( a - b ).magnitude < 1e-5f; }
		public static bool operator !=( Vector3 a, Vector3 b ) { return !( a == b ); }
		public static implicit operator Vector2( Vector3 v ) { return new Vector2( v.x, v.y ); }
		public static implicit operator Vector3( Vector2 v ) { return new Vector3( v.x, v.y, 0 ); }
		public override bool Equals( object o ) { return o is Vector3 v && this == v; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
		public static float Distance( Vector3 a, Vector3 b ) { return ( a - b ).magnitude; }
		public static Vector3 Lerp( Vector3 a, Vector3 b, float t ) { t = Mathf.Clamp01( t ); return a + ( b - a ) * t; }
		public static Vector3 MoveTowards( Vector3 a, Vector3 b, float d ) { var v = b - a; float m = v.magnitude; return m <= d || m == 0f ? b : a + v / m * d; }
		public static Vector3 Scale( Vector3 a, Vector3 b ) { return new Vector3( a.x * b.x, a.y * b.y, a.z * b.z ); }
		public override string ToString() { return string.Format( "({0:F1}, {1:F1}, {2:F1})", x, y, z ); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2( float x, float y ) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2( 0, 0 ); } }
		public static Vector2 one { get { return new Vector2( 1, 1 ); } }
		public float magnitude { get { return (float)Math.Sqrt( x * x + y * y ); } }
		public static Vector2 operator +( Vector2 a, Vector2 b ) { return new Vector2( a.x + b.x, a.y + b.y ); }
		public static Vector2 operator -( Vector2 a, Vector2 b ) { return new Vector2( a.x - b.x, a.y - b.y ); }
		public static Vector2 operator *( Vector2 a, float d ) { return new Vector2( a.x * d, a.y * d ); }
		public static Vector2 operator /( Vector2 a, float d ) { return new Vector2( a.x / d, a.y / d ); }
		public static bool operator ==( Vector2 a, Vector2 b ) { return ( a - b ).magnitude < 1e-5f; }
		public static bool operator !=( Vector2 a, Vector2 b ) { return !( a == b ); }
		public override bool Equals( object o ) { return o is Vector2 v && this == v; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2; }
		public static float Distance( Vector2 a, Vector2 b ) { return ( a - b ).magnitude; }
		public override string ToString() { return string.Format( "({0:F1}, {1:F1})", x, y ); }
	}

	public struct Quaternion
	{
		// Kept as Euler angles; the game only rotates about single axes.
		private Vector3 euler;
		public static Quaternion identity { get { return new Quaternion(); } }
		public static Quaternion Euler( float x, float y, float z ) { return new Quaternion { euler = new Vector3( x, y, z ) }; }
		public static Quaternion Euler( Vector3 v ) { return Euler( v.x, v.y, v.z ); }
		/// <summary>
		/// The stored angles come back as given, so Euler(0, 0, -90).eulerAngles reads (0, 0, -90);
		/// Unity reads back angles in 0 to 360, here (0, 0, 270).
		/// </summary>
		public Vector3 eulerAngles { get { return euler; } set { euler = value; } }
		/// <summary>
		/// Slerp and Lerp here interpolate the Euler angles linearly, with no wrap: from 350 to 10
		/// at t 0.5 this gives 180, while Unity's quaternion interpolation takes the short way, to
		/// 0.
		/// </summary>
		public static Quaternion Slerp( Quaternion a, Quaternion b, float t ) { return Lerp( a, b, t ); }
		public static Quaternion Lerp( Quaternion a, Quaternion b, float t ) { return new Quaternion { euler = Vector3.Lerp( a.euler, b.euler, t ) }; }
		/// <summary>
		/// Adds the angles per axis. This matches Unity's quaternion product only for rotations
		/// about one shared axis.
		/// </summary>
		public static Quaternion operator *( Quaternion a, Quaternion b ) { return new Quaternion { euler = a.euler + b.euler }; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color( float r, float g, float b, float a = 1f ) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color( 1, 1, 1 ); } }
		public static Color black { get { return new Color( 0, 0, 0 ); } }
		public static Color gray { get { return new Color( .5f, .5f, .5f ); } }
		public static Color clear { get { return new Color( 0, 0, 0, 0 ); } }
		public static Color Lerp( Color x, Color y, float t ) { t = Mathf.Clamp01( t ); return new Color( x.r + ( y.r - x.r ) * t, x.g + ( y.g - x.g ) * t, x.b + ( y.b - x.b ) * t, x.a + ( y.a - x.a ) * t ); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect( float x, float y, float w, float h ) { this.x = x; this.y = y; width = w; height = h; }
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds( Vector3 center, Vector3 size ) { this.center = center; this.size = size; }
		public Vector3 extents { get { return size * 0.5f; } }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Epsilon = float.Epsilon;
		public static float Abs( float f ) { return Math.Abs( f ); }
		public static int Abs( int f ) { return Math.Abs( f ); }
		public static float Pow( float f, float p ) { return (float)Math.Pow( f, p ); }
		public static float Sqrt( float f ) { return (float)Math.Sqrt( f ); }
		public static float Sin( float f ) { return (float)Math.Sin( f ); }
		public static float Cos( float f ) { return (float)Math.Cos( f ); }
		public static float Asin( float f ) { return (float)Math.Asin( f ); }
		public static float Exp( float f ) { return (float)Math.Exp( f ); }
		public static int RoundToInt( float f ) { return (int)Math.Round( f, MidpointRounding.ToEven ); }
		public static int FloorToInt( float f ) { return (int)Math.Floor( f ); }
		public static int CeilToInt( float f ) { return (int)Math.Ceiling( f ); }
		public static float Round( float f ) { return (float)Math.Round( f ); }
		public static float Floor( float f ) { return (float)Math.Floor( f ); }
		public static float Ceil( float f ) { return (float)Math.Ceiling( f ); }
		public static float Min( float a, float b ) { return Math.Min( a, b ); }
		public static int Min( int a, int b ) { return Math.Min( a, b ); }
		public static float Max( float a, float b ) { return Math.Max( a, b ); }
		public static int Max( int a, int b ) { return Math.Max( a, b ); }
		public static float Clamp( float v, float a, float b ) { return v < a ? a : v > b ? b : v; }
		public static int Clamp( int v, int a, int b ) { return v < a ? a : v > b ? b : v; }
		public static float Clamp01( float v ) { return Clamp( v, 0f, 1f ); }
		public static float Lerp( float a, float b, float t ) { return a + ( b - a ) * Clamp01( t ); }
		public static float Sign( float f ) { return f >= 0f ? 1f : -1f; }
		/// <summary>
		/// Uses a fixed tolerance of 1e-5. Unity's tolerance instead grows with the size of the
		/// values.
		/// </summary>
		public static bool Approximately( float a, float b ) { return Math.Abs( a - b ) < 1e-5f; }
	}
}
