// Stand-in for the Unity engine (UnityEngine): objects, components, the MonoBehaviour life cycle,
// coroutines on a frame clock that the start advances (Engine.Step), and the small engine
// services that src/ calls. Not Unity; only what the game's own code needs to run under .NET.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		public static implicit operator bool( Object o ) { return !ReferenceEquals( o, null ) && !o.destroyed; }
		public static bool operator ==( Object a, Object b )
		{
			bool an = ReferenceEquals( a, null ) || a.destroyed, bn = ReferenceEquals( b, null ) || b.destroyed;
			if( an || bn ) return an && bn;
			return ReferenceEquals( a, b );
		}
		public static bool operator !=( Object a, Object b ) { return !( a == b ); }
		public override bool Equals( object o ) { return o is Object ob ? this == ob : ( o == null && !this ); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static T Instantiate<T>( T original ) where T : Object
		{
			if( original is GameObject go ) return go.Clone( null ) as T;
			if( original is Component c ) { var g = c.gameObject.Clone( null ); return g.GetComponent( c.GetType() ) as T; }
			// Anything other than a GameObject or Component comes back as the same instance,
			// unlike Unity, which returns a new copy.
			return original;
		}
		public static T Instantiate<T>( T original, Transform parent ) where T : Object
		{
			T t = Instantiate( original );
			if( t is GameObject g ) g.transform.parent = parent;
			else if( t is Component c ) c.transform.parent = parent;
			return t;
		}
		public static void Destroy( Object o, float delay = 0f )
		{
			if( !o ) return;
			if( delay > 0f ) { Engine.After( delay, () => Destroy( o ) ); return; }
			// Destruction happens at once here, unlike Unity, which defers it until after the
			// current frame's update loop; that makes Destroy and DestroyImmediate act the same.
			if( o is GameObject g ) g.DestroyNow();
			else if( o is Component c ) c.DestroyNow();
		}
		public static void DestroyImmediate( Object o ) { Destroy( o ); }
		public static void DontDestroyOnLoad( Object o ) { ( o as GameObject ?? ( (Component)o ).gameObject ).keptOnLoad = true; }
		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return GameObject.all.Where( g => g.activeInHierarchy ).SelectMany( g => g.components.OfType<T>() ).ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		private bool active = true;
		public string tag = "Untagged";
		internal bool keptOnLoad; // DontDestroyOnLoad: the next scene's load leaves it
		public int layer;
		public Transform transform { get; private set; }

		public GameObject() : this( "GameObject" ) { }
		public GameObject( string name )
		{
			this.name = name;
			transform = new Transform();
			Attach( transform );
			all.Add( this );
		}
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && ( transform.parent == null || transform.parent.gameObject.activeInHierarchy ); } }

		public void SetActive( bool value )
		{
			if( active == value ) return;
			bool was = activeInHierarchy;
			active = value;
			if( was != activeInHierarchy ) HierarchyChanged( !was );
		}
		internal void HierarchyChanged( bool nowActive )
		{
			foreach( var c in components.ToArray() ) if( c is Behaviour b ) b.ActiveChanged( nowActive );
			foreach( var child in transform.children.ToArray() )
				if( child.gameObject.active ) child.gameObject.HierarchyChanged( nowActive );
		}

		private void Attach( Component c ) { c.gameObject = this; components.Add( c ); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent( typeof( T ) ); }
		public Component AddComponent( Type t )
		{
			var c = (Component)Activator.CreateInstance( t, true );
			Attach( c );
			if( c is Behaviour b && activeInHierarchy ) b.ActiveChanged( true );
			return c;
		}
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent( Type t ) { return components.FirstOrDefault( t.IsInstanceOfType ); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>( bool includeInactive = false ) { return GetComponentsInChildren<T>( includeInactive ).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>( bool includeInactive = false )
		{
			var list = new List<T>();
			Collect( list, includeInactive );
			return list.ToArray();
		}
		private void Collect<T>( List<T> list, bool includeInactive )
		{
			if( !includeInactive && !activeInHierarchy ) return;
			list.AddRange( components.OfType<T>() );
			foreach( var child in transform.children ) child.gameObject.Collect( list, includeInactive );
		}
		public void SendMessage( string method, object value = null ) { foreach( var c in components.ToArray() ) Engine.CallByName( c, method, value ); }

		internal GameObject Clone( Transform parent )
		{
			var copy = new GameObject( name );
			copy.active = false;
			var map = new Dictionary<object, object> { { this, copy }, { transform, copy.transform } };
			copy.transform.CopyFrom( transform );
			CloneInto( copy, map );
			copy.transform.parent = parent;
			copy.active = active;
			if( copy.activeInHierarchy ) copy.HierarchyChanged( true );
			return copy;
		}
		private void CloneInto( GameObject copy, Dictionary<object, object> map )
		{
			foreach( var c in components ) if( !( c is Transform ) ) { var n = (Component)Activator.CreateInstance( c.GetType(), true ); copy.Attach( n ); map[c] = n; }
			foreach( var child in transform.children )
			{
				var cc = new GameObject( child.gameObject.name ) { active = child.gameObject.active };
				map[child.gameObject] = cc; map[child] = cc.transform;
				cc.transform.CopyFrom( child );
				cc.transform.SetParentSilently( copy.transform );
				child.gameObject.CloneInto( cc, map );
			}
			// Every instance field, including private non-serialized ones, is copied into the
			// clone, unlike Unity's Instantiate, which copies only serialized data.
			foreach( var c in components ) if( !( c is Transform ) ) Engine.CopyFields( c, (Component)map[c], map );
		}
		internal void DestroyNow()
		{
			if( destroyed ) return;
			foreach( var child in transform.children.ToArray() ) child.gameObject.DestroyNow();
			foreach( var c in components.ToArray() ) c.DestroyNow();
			destroyed = true;
			transform.SetParentSilently( null );
			all.Remove( this );
		}
		/// <summary>
		/// Only an exact name match is tried here, unlike Unity, where a name containing '/' is
		/// read as a path through the hierarchy.
		/// </summary>
		public static GameObject Find( string name ) { return all.FirstOrDefault( g => g.name == name && g.activeInHierarchy ); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent( Type t ) { return gameObject.GetComponent( t ); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>( bool includeInactive = false ) { return gameObject.GetComponentInChildren<T>( includeInactive ); }
		public T[] GetComponentsInChildren<T>( bool includeInactive = false ) { return gameObject.GetComponentsInChildren<T>( includeInactive ); }
		public void SendMessage( string method, object value = null ) { gameObject.SendMessage( method, value ); }
		internal virtual void DestroyNow()
		{
			if( destroyed ) return;
			if( this is Behaviour b ) b.ActiveChanged( false, true );
			destroyed = true;
			gameObject.components.Remove( this );
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform _parent;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position
		{
			// Only parent positions are summed, so parent rotation and scale are ignored, unlike
			// Unity's full world transform.
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}
		/// <summary>
		/// The world rotation here is just the local rotation, and parents do not count, unlike
		/// Unity.
		/// </summary>
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler( value ); } }
		public Vector3 eulerAngles { get { return localEulerAngles; } set { localEulerAngles = value; } }
		/// <summary>
		/// Only this object's own scale is used here, unlike Unity, which multiplies in every
		/// parent's scale.
		/// </summary>
		public Vector3 lossyScale { get { return localScale; } }
		public Transform parent
		{
			get { return _parent; }
			set { SetParent( value ); }
		}
		/// <summary>
		/// worldPositionStays is ignored and the local position is always kept, so the world
		/// position moves with the new parent; Unity's parent setter and its default SetParent keep
		/// the world position.
		/// </summary>
		public void SetParent( Transform p, bool worldPositionStays = false )
		{
			bool was = gameObject.activeInHierarchy;
			SetParentSilently( p );
			if( was != gameObject.activeInHierarchy ) gameObject.HierarchyChanged( !was );
		}
		internal void SetParentSilently( Transform p )
		{
			_parent?.children.Remove( this );
			_parent = p;
			p?.children.Add( this );
		}
		internal void CopyFrom( Transform t ) { localPosition = t.localPosition; localScale = t.localScale; localRotation = t.localRotation; }
		public int childCount { get { return children.Count; } }
		public Transform GetChild( int i ) { return children[i]; }
		/// <summary>
		/// Only direct children are matched, by exact name, unlike Unity, which also accepts a
		/// '/'-separated path.
		/// </summary>
		public Transform Find( string n ) { return children.FirstOrDefault( c => c.gameObject.name == n ); }
		public Transform root { get { return _parent == null ? this : _parent.root; } }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
		/// <summary>
		/// The offset is added to the local position without applying rotation, unlike Unity's
		/// default, which moves in the object's own space.
		/// </summary>
		public void Translate( Vector3 v ) { localPosition += v; }
	}

	public class Behaviour : Component
	{
		private bool _enabled = true;
		internal bool awoken, started, isEnabledNow;
		public bool enabled
		{
			get { return _enabled; }
			set { if( _enabled == value ) return; _enabled = value; ActiveChanged( gameObject.activeInHierarchy ); }
		}
		public bool isActiveAndEnabled { get { return isEnabledNow; } }

		internal void ActiveChanged( bool hierarchyActive, bool destroying = false )
		{
			if( hierarchyActive && !awoken ) { awoken = true; Engine.Call( this, "Awake" ); if( destroyed ) return; }
			bool now = hierarchyActive && _enabled && !destroying;
			if( now == isEnabledNow ) { if( destroying && awoken ) Engine.Call( this, "OnDestroy" ); return; }
			isEnabledNow = now;
			if( now ) { Engine.live.Add( this ); Engine.Call( this, "OnEnable" ); }
			else
			{
				Engine.live.Remove( this );
				if( this is MonoBehaviour mb ) mb.StopAllCoroutines();
				Engine.Call( this, "OnDisable" );
			}
			if( destroying && awoken ) Engine.Call( this, "OnDestroy" );
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> routines = new List<Coroutine>();
		private readonly List<KeyValuePair<string, Coroutine>> invokes = new List<KeyValuePair<string, Coroutine>>();

		public bool useGUILayout;
		public Coroutine StartCoroutine( IEnumerator routine )
		{
			var c = new Coroutine( this, routine );
			routines.Add( c );
			c.Advance();
			return c;
		}
		public Coroutine StartCoroutine( string method ) { return StartCoroutine( (IEnumerator)Engine.CallByName( this, method, null ) ); }
		public void StopCoroutine( Coroutine c ) { if( c != null ) { c.done = true; routines.Remove( c ); } }
		public void StopCoroutine( IEnumerator e ) { foreach( var c in routines.Where( r => r.root == e ).ToList() ) StopCoroutine( c ); }
		/// <summary>
		/// This does nothing here, unlike Unity, which stops the coroutines that were started under
		/// that method name.
		/// </summary>
		public void StopCoroutine( string method ) { }
		public void StopAllCoroutines() { foreach( var c in routines.ToList() ) StopCoroutine( c ); }

		public void Invoke( string method, float delay )
		{
			invokes.Add( new KeyValuePair<string, Coroutine>( method, StartCoroutine( InvokeLater( method, delay ) ) ) );
		}
		private IEnumerator InvokeLater( string method, float delay )
		{
			yield return new WaitForSeconds( delay );
			invokes.RemoveAll( p => p.Key == method && p.Value.done );
			Engine.CallByName( this, method, null );
		}
		public void CancelInvoke( string method )
		{
			foreach( var p in invokes.Where( p => p.Key == method ).ToList() ) { StopCoroutine( p.Value ); invokes.Remove( p ); }
		}
		public void CancelInvoke() { foreach( var p in invokes.ToList() ) StopCoroutine( p.Value ); invokes.Clear(); }
		public bool IsInvoking( string method ) { return invokes.Any( p => p.Key == method && !p.Value.done ); }
		public static void print( object o ) { Debug.Log( o ); }
	}

	public class YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds( float seconds ) { this.seconds = seconds; }
	}
	public sealed class WaitForSecondsRealtime : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSecondsRealtime( float seconds ) { this.seconds = seconds; }
	}
	public class CustomYieldInstruction : IEnumerator
	{
		public virtual bool keepWaiting { get { return false; } }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	// A coroutine: a stack of IEnumerators stepped once per frame by Engine.Step.
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator root;
		private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		private float wakeAt = -1f;
		private Coroutine waitFor;
		private int wakeFrame = -1;

		internal Coroutine( MonoBehaviour owner, IEnumerator routine ) { this.owner = owner; root = routine; stack.Push( routine ); }

		internal void Tick()
		{
			if( done ) return;
			if( waitFor != null && !waitFor.done ) return;
			if( wakeAt >= 0f && Time.time < wakeAt ) return;
			if( wakeFrame > Time.frameCount ) return;
			Advance();
		}
		internal void Advance()
		{
			waitFor = null; wakeAt = -1f; wakeFrame = Time.frameCount + 1;
			while( stack.Count > 0 )
			{
				var top = stack.Peek();
				if( !top.MoveNext() ) { stack.Pop(); continue; }
				object y = top.Current;
				if( y is IEnumerator nested && !( y is CustomYieldInstruction ) ) { stack.Push( nested ); continue; }
				if( y is WaitForSeconds w ) wakeAt = Time.time + w.seconds;
				else if( y is WaitForSecondsRealtime wr ) wakeAt = Time.time + wr.seconds;
				else if( y is Coroutine c ) waitFor = c;
				else if( y is CustomYieldInstruction cy ) { stack.Push( cy ); }
				return;
			}
			done = true;
			owner.routines.Remove( this );
		}
	}

	// The frame clock: the start (or a test) calls Engine.Step to run one frame.
	public static class Engine
	{
		internal static readonly List<Behaviour> live = new List<Behaviour>();
		private static readonly List<KeyValuePair<float, Action>> timers = new List<KeyValuePair<float, Action>>();
		public static event Action OnFrame;
		public static bool quitRequested;

		public static void Step( float dt = 1f / 30f )
		{
			Time.deltaTime = dt * Time.timeScale;
			Time.unscaledDeltaTime = dt;
			// The clock advances by raw dt, so timeScale only scales deltaTime here, while in
			// Unity Time.time is scaled time.
			Time.time += dt;
			Time.frameCount++;
			foreach( var b in live.ToArray() )
			{
				if( !b.isEnabledNow ) continue;
				if( !b.started ) { b.started = true; Call( b, "Start" ); }
			}
			foreach( var b in live.ToArray() )
				if( b.isEnabledNow && b.started ) Call( b, "Update" );
			foreach( var b in live.ToArray() )
				if( b is MonoBehaviour mb && mb.isEnabledNow )
					foreach( var c in mb.routines.ToArray() ) c.Tick();
			foreach( var b in live.ToArray() )
				if( b.isEnabledNow && b.started ) Call( b, "LateUpdate" );
			foreach( var t in timers.Where( t => t.Key <= Time.time ).ToList() ) { timers.Remove( t ); t.Value(); }
			OnFrame?.Invoke();
			Input.EndFrame();
		}
		public static void Run( float seconds, float dt = 1f / 30f )
		{
			for( float t = 0; t < seconds; t += dt ) Step( dt );
		}
		// The app sent to the background (true) or back into it (false): each active MonoBehaviour hears it.
		public static void ApplicationPause( bool pause )
		{
			foreach( var b in live.ToArray() )
				if( b is MonoBehaviour && b.isEnabledNow ) Invoke( Find( b.GetType(), "OnApplicationPause", 1 ), b, new object[] { pause } );
		}
		internal static void After( float delay, Action a ) { timers.Add( new KeyValuePair<float, Action>( Time.time + delay, a ) ); }

		// Resets the whole world, as a fresh start of the program would.
		public static void Reset()
		{
			foreach( var g in GameObject.all.ToList() ) g.DestroyNow();
			GameObject.all.Clear(); live.Clear(); timers.Clear(); OnFrame = null; Resources.assets.Clear();
			Time.time = 0; Time.frameCount = 0; Time.timeScale = 1f; quitRequested = false;
			PlayerPrefs.Load();
		}

		internal static object Call( object target, string method )
		{
			return Invoke( Find( target.GetType(), method, 0 ), target, null );
		}
		public static object CallByName( object target, string method, object arg )
		{
			var m = Find( target.GetType(), method, 1 ) ?? Find( target.GetType(), method, 0 );
			return Invoke( m, target, m?.GetParameters().Length == 1 ? new[] { arg } : null );
		}
		// Calls m if there is one, and lets the callee's own exception through, not reflection's wrapper.
		private static object Invoke( MethodInfo m, object target, object[] args )
		{
			try { return m?.Invoke( target, args ); }
			catch( TargetInvocationException e ) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture( e.InnerException ).Throw(); return null; }
		}
		private static MethodInfo Find( Type t, string method, int args )
		{
			for( ; t != null; t = t.BaseType )
			{
				var m = t.GetMethods( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly )
					.FirstOrDefault( x => x.Name == method && x.GetParameters().Length == args );
				if( m != null ) return m;
			}
			return null;
		}
		internal static void CopyFields( object from, object to, Dictionary<object, object> map )
		{
			for( var t = from.GetType(); t != null && t != typeof( Component ); t = t.BaseType )
				foreach( var f in t.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) )
				{
					object v = f.GetValue( from );
					if( v != null && map.TryGetValue( v, out var m ) ) v = m;
					else if( v is IList list && !( v is Array ) && f.FieldType.IsGenericType )
					{
						var nl = (IList)Activator.CreateInstance( f.FieldType );
						foreach( var e in list ) nl.Add( e != null && map.TryGetValue( e, out var me ) ? me : e );
						v = nl;
					}
					else if( v is Array arr )
					{
						var na = (Array)arr.Clone();
						for( int i = 0; i < na.Length; i++ ) { var e = na.GetValue( i ); if( e != null && map.TryGetValue( e, out var me ) ) na.SetValue( me, i ); }
						v = na;
					}
					f.SetValue( to, v );
				}
		}
	}

	public static class Time
	{
		public static float time, deltaTime, unscaledDeltaTime, timeScale = 1f;
		public static int frameCount;
		/// <summary>
		/// Both return the frame clock that Step advances, not wall-clock time as Unity's do.
		/// </summary>
		public static float realtimeSinceStartup { get { return time; } }
		public static float unscaledTime { get { return time; } }
	}

	public static class Debug
	{
		public static bool quiet;
		public static void Log( object o ) { if( !quiet ) Console.Error.WriteLine( "[log] " + o ); }
		public static void LogWarning( object o ) { if( !quiet ) Console.Error.WriteLine( "[warn] " + o ); }
		public static void LogError( object o ) { Console.Error.WriteLine( "[error] " + o ); }
		public static void LogFormat( string f, params object[] a ) { Log( string.Format( f, a ) ); }
	}

	// PlayerPrefs kept in a plain key/value file so that progress survives a restart.
	public static class PlayerPrefs
	{
		private static Dictionary<string, string> values;
		public static string FilePath { get { return Path.Combine( Application.persistentDataPath, "playerprefs.txt" ); } }

		internal static void Load()
		{
			values = new Dictionary<string, string>();
			if( !File.Exists( FilePath ) ) return;
			foreach( var line in File.ReadAllLines( FilePath ) )
			{
				int i = line.IndexOf( '\t' );
				if( i > 0 ) values[Uri.UnescapeDataString( line.Substring( 0, i ) )] = Uri.UnescapeDataString( line.Substring( i + 1 ) );
			}
		}
		private static Dictionary<string, string> V { get { if( values == null ) Load(); return values; } }
		public static void Save()
		{
			Directory.CreateDirectory( Application.persistentDataPath );
			File.WriteAllLines( FilePath, V.Select( p => Uri.EscapeDataString( p.Key ) + "\t" + Uri.EscapeDataString( p.Value ) ) );
		}
		/// <summary>
		/// Each set writes the whole file at once, unlike Unity, which holds changes until Save or
		/// quit.
		/// </summary>
		private static void Set( string k, string v ) { V[k] = v; Save(); }
		public static bool HasKey( string k ) { return V.ContainsKey( k ); }
		public static void DeleteKey( string k ) { V.Remove( k ); Save(); }
		public static void DeleteAll() { V.Clear(); Save(); }
		public static void SetInt( string k, int v ) { Set( k, v.ToString( System.Globalization.CultureInfo.InvariantCulture ) ); }
		public static void SetFloat( string k, float v ) { Set( k, v.ToString( System.Globalization.CultureInfo.InvariantCulture ) ); }
		public static void SetString( string k, string v ) { Set( k, v ?? "" ); }
		public static int GetInt( string k, int d = 0 ) { return V.TryGetValue( k, out var s ) && int.TryParse( s, out var i ) ? i : d; }
		public static float GetFloat( string k, float d = 0 ) { return V.TryGetValue( k, out var s ) && float.TryParse( s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var f ) ? f : d; }
		public static string GetString( string k, string d = "" ) { return V.TryGetValue( k, out var s ) ? s : d; }
	}

	public enum RuntimePlatform { Android, IPhonePlayer, WindowsEditor, OSXEditor, LinuxPlayer }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage { English, Korean, Japanese, Chinese, ChineseSimplified, ChineseTraditional, German, French, Spanish, Italian, Portuguese, Russian, Thai, Indonesian, Vietnamese, Turkish, Unknown }

	public static class Application
	{
		public static string persistentDataPath = Environment.GetEnvironmentVariable( "GAME_DATA_DIR" ) ?? Path.Combine( AppContext.BaseDirectory, "save" );
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static string streamingAssetsPath { get { return Path.Combine( AppContext.BaseDirectory, "data" ); } }
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static int targetFrameRate;
		public static bool isEditor { get { return false; } }
		public static bool isMobilePlatform { get { return false; } }
		public static string version = "1.0";
		public static void Quit() { Debug.Log( "Application.Quit" ); Engine.quitRequested = true; }
		public static void OpenURL( string url ) { Debug.Log( "Application.OpenURL " + url ); }
		public static bool RequestAdvertisingIdentifierAsync( AdvertisingIdentifierCallback callback ) { return false; }
		public delegate void AdvertisingIdentifierCallback( string advertisingId, bool trackingEnabled, string errorMsg );
	}

	public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }
	public static class Screen
	{
		public static int width = 720, height = 1280, sleepTimeout = SleepTimeout.SystemSetting;
	}

	public enum KeyCode { None, Escape, Return, Space }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public static class Input
	{
		private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		public static Vector3 mousePosition;
		public static bool multiTouchEnabled = true;
		/// <summary>
		/// No touch or mouse input exists here: touchCount is always 0 and GetMouseButtonDown is
		/// always false.
		/// </summary>
		public static int touchCount { get { return 0; } }
		public static void PressKey( KeyCode k ) { down.Add( k ); }
		public static bool GetKeyDown( KeyCode k ) { return down.Contains( k ); }
		/// <summary>
		/// A key counts as held only in the frame it was pressed, because EndFrame clears it,
		/// unlike Unity, where GetKey stays true for as long as the key is down.
		/// </summary>
		public static bool GetKey( KeyCode k ) { return down.Contains( k ); }
		public static bool GetMouseButtonDown( int b ) { return false; }
		internal static void EndFrame() { down.Clear(); }
	}

	public static class Resources
	{
		// The prefabs the start registers, by path or by folder ("Sushi/"); no art ships, so any
		// other prefab is a blank placeholder object of the asked path.
		public static readonly Dictionary<string, GameObject> assets = new Dictionary<string, GameObject>();
		public static T Load<T>( string path ) where T : Object
		{
			if( typeof( T ) == typeof( GameObject ) )
			{
				if( assets.TryGetValue( path, out var a ) ) return a as T;
				var folder = assets.Keys.FirstOrDefault( k => k.EndsWith( "/" ) && path.StartsWith( k ) );
				if( folder != null ) return assets[folder] as T;
				var g = new GameObject( path ); g.SetActive( false ); return g as T;
			}
			if( typeof( T ) == typeof( TextAsset ) )
			{
				string f = Path.Combine( AppContext.BaseDirectory, "data", path );
				var hit = Directory.Exists( Path.GetDirectoryName( f ) ) ? Directory.GetFiles( Path.GetDirectoryName( f ), Path.GetFileName( f ) + ".*" ).FirstOrDefault() : null;
				return hit == null ? null : new TextAsset( File.ReadAllText( hit ) ) { name = path } as T;
			}
			// A sprite or texture load always gives a blank new object and never null, even for a
			// path that does not exist.
			if( typeof( Sprite ).IsAssignableFrom( typeof( T ) ) ) return new Sprite { name = path } as T;
			if( typeof( Texture ).IsAssignableFrom( typeof( T ) ) ) return new Texture2D { name = path } as T;
			return null;
		}
		public static Object Load( string path ) { return Load<GameObject>( path ); }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}
	public class AsyncOperation : YieldInstruction { public bool isDone = true; }
	public class TextAsset : Object
	{
		public readonly string text;
		public TextAsset( string text ) { this.text = text; }
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes( text ); } }
	}

	public class Texture : Object { public int width, height; }
	public class Texture2D : Texture { }
	public class Sprite : Object
	{
		public Texture2D texture = new Texture2D();
		public Rect rect;
		public Bounds bounds;
	}
	public class Material : Object { public Color color = Color.white; }
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		public int sortingOrder;
		public string sortingLayerName;
		public Bounds bounds { get { return new Bounds( transform.position, transform.localScale ); } }
	}
	public class SpriteRenderer : Renderer { public Sprite sprite; public Color color = Color.white; public bool flipX, flipY; }
	public class Collider : Behaviour { }
	public class BoxCollider : Collider { public Vector3 size = Vector3.one, center; }
	public class Collider2D : Behaviour { }
	public class BoxCollider2D : Collider2D { public Vector2 size = Vector2.one, offset; }

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f, fieldOfView = 60f, aspect = 720f / 1280f;
		public bool orthographic = true;
		/// <summary>
		/// The first active camera is returned whatever its tag, unlike Unity, which requires the
		/// MainCamera tag.
		/// </summary>
		public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(); } }
		// Screen pixels map to world units of the orthographic view, centred on the camera.
		public Vector3 ScreenToWorldPoint( Vector3 p )
		{
			float unit = orthographicSize * 2f / Screen.height;
			return new Vector3( ( p.x - Screen.width / 2f ) * unit + transform.position.x, ( p.y - Screen.height / 2f ) * unit + transform.position.y, p.z );
		}
		public Vector3 WorldToScreenPoint( Vector3 w )
		{
			float unit = orthographicSize * 2f / Screen.height;
			return new Vector3( ( w.x - transform.position.x ) / unit + Screen.width / 2f, ( w.y - transform.position.y ) / unit + Screen.height / 2f, w.z );
		}
	}

	public enum PlayMode { StopSameLayer, StopAll }
	public enum WrapMode { Default, Once, Loop, PingPong, ClampForever }
	// Animation clips are art: Play marks it playing for the clip's length (none here), then it ends.
	public class Animation : Behaviour, IEnumerable
	{
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		public bool isPlaying { get; private set; }
		public bool Play() { isPlaying = true; Debug.Log( "Animation.Play " + name ); isPlaying = false; return true; }
		public bool Play( string clip ) { return Play(); }
		public void Stop() { isPlaying = false; }
		public void Stop( string clip ) { Stop(); }
		public bool IsPlaying( string clip ) { return isPlaying; }
		public IEnumerator GetEnumerator() { yield break; }
	}
	public class AudioSource : Behaviour { public float volume = 1f; public bool mute; }

	[AttributeUsage( AttributeTargets.Field )] public class SerializeField : Attribute { }
	[AttributeUsage( AttributeTargets.Field )] public class HideInInspector : Attribute { }
	[AttributeUsage( AttributeTargets.Field, AllowMultiple = true )] public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute( float h ) { } }
	[AttributeUsage( AttributeTargets.Field )] public class HeaderAttribute : Attribute { public HeaderAttribute( string h ) { } }
	[AttributeUsage( AttributeTargets.Field )] public class TooltipAttribute : Attribute { public TooltipAttribute( string h ) { } }
	[AttributeUsage( AttributeTargets.Field )] public class RangeAttribute : Attribute { public RangeAttribute( float a, float b ) { } }
	[AttributeUsage( AttributeTargets.Field )] public class TextAreaAttribute : Attribute { }
	[AttributeUsage( AttributeTargets.Class, AllowMultiple = true )] public class RequireComponent : Attribute { public RequireComponent( Type t ) { } }
	[AttributeUsage( AttributeTargets.Class )] public class ExecuteInEditMode : Attribute { }
	[AttributeUsage( AttributeTargets.Class )] public class AddComponentMenu : Attribute { public AddComponentMenu( string m ) { } }
	[AttributeUsage( AttributeTargets.Class )] public class DisallowMultipleComponent : Attribute { }
	[AttributeUsage( AttributeTargets.Method )] public class ContextMenu : Attribute { public ContextMenu( string m ) { } }

	public static class Random
	{
		private static System.Random rng = new System.Random();
		public static int seed { set { rng = new System.Random( value ); } }
		public static void InitState( int s ) { seed = s; }
		public static int Range( int min, int max ) { return max <= min ? min : rng.Next( min, max ); }
		public static float Range( float min, float max ) { return min + (float)rng.NextDouble() * ( max - min ); }
		public static float value { get { return (float)rng.NextDouble(); } }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene { public string name; }
	public enum LoadSceneMode { Single, Additive }
	public static class SceneManager
	{
		public static string loaded;
		public static event System.Action<Scene, LoadSceneMode> sceneLoaded;
		/// <summary>
		/// Only the name is recorded and logged here, and no objects are destroyed or built, unlike
		/// Unity, which loads the scene.
		/// </summary>
		public static void LoadScene( string name ) { Debug.Log( "SceneManager.LoadScene " + name ); loaded = name; }
		// The start's part of a load: every object of the scene before ends but those kept by
		// DontDestroyOnLoad, build makes the new scene's objects, and sceneLoaded runs before their Start.
		public static void Load( string name, System.Action build )
		{
			foreach( var g in GameObject.all.Where( g => g.transform.parent == null && !g.keptOnLoad && g.activeSelf ).ToList() ) Object.Destroy( g );
			build();
			sceneLoaded?.Invoke( new Scene { name = name }, LoadSceneMode.Single );
		}
	}
}

namespace UnityEngine
{
	// Quality and render settings: kept as plain values, there is no renderer.
	public enum AnisotropicFiltering { Disable, Enable, ForceEnable }
	public static class QualitySettings
	{
		public static int pixelLightCount;
		public static AnisotropicFiltering anisotropicFiltering;
		public static int antiAliasing;
		public static int shadowCascades;
		public static float shadowDistance;
		public static int vSyncCount;
	}
	public static class RenderSettings
	{
		public static bool fog;
	}
}
