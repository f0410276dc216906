// Stand-in for NGUI: buttons with EventDelegate lists, labels, sprites, textures, panels, progress bars,
// tweeners that play over the engine stand-in's frame clock, and Localization read from data/Localization.txt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();
	private readonly Callback callback;
	public bool oneShot;
	public EventDelegate( Callback call ) { callback = call; }
	public void Execute() { callback?.Invoke(); }

	public static void Set( List<EventDelegate> list, Callback call ) { list.Clear(); list.Add( new EventDelegate( call ) ); }
	public static void Set( List<EventDelegate> list, EventDelegate del ) { list.Clear(); list.Add( del ); }
	public static EventDelegate Add( List<EventDelegate> list, Callback call, bool oneShot = false )
	{
		var d = new EventDelegate( call ) { oneShot = oneShot };
		list.Add( d );
		return d;
	}
	public static void Execute( List<EventDelegate> list )
	{
		foreach( var d in list.ToArray() )
		{
			if( d.oneShot ) list.Remove( d );
			d.Execute();
		}
	}
}

public class UIRect : MonoBehaviour
{
	public float alpha = 1f;
}

public class UIWidget : UIRect
{
	public int depth, width = 100, height = 100;
	public Color color = Color.white;
	public float fillAmount = 1f;
}

public class UILabel : UIWidget
{
	public string text = "";
	public UIFont bitmapFont;
}

public class UIBasicSprite : UIWidget { }
public class UISprite : UIBasicSprite { public string spriteName = ""; }
public class UI2DSprite : UIBasicSprite { public Sprite sprite2D; }
public class UITexture : UIBasicSprite { public Texture mainTexture; }

public class UIFont : MonoBehaviour { public UIFont replacement; }

public class UIPanel : UIRect
{
	public int depth;
}

public class UIProgressBar : UIWidget
{
	public float value;
}

public class UICamera : MonoBehaviour
{
	public enum ControlScheme { Mouse, Touch, Controller }
	public static ControlScheme currentScheme = ControlScheme.Touch;
}

public static class NGUIMath
{
	// Spring-damped approach toward a target, as NGUI uses for smooth follow.
	public static float SpringLerp( float from, float to, float strength, float deltaTime )
	{
		if( deltaTime > 1f ) deltaTime = 1f;
		int ms = Mathf.RoundToInt( deltaTime * 1000f );
		deltaTime = 0.001f * strength;
		for( int i = 0; i < ms; ++i ) from = Mathf.Lerp( from, to, deltaTime );
		return from;
	}
}

// A button: a press (from the start, as NGUI would on a tap) runs its onClick list while it is enabled.
public class UIButton : UIWidget
{
	public static UIButton current;
	public List<EventDelegate> onClick = new List<EventDelegate>();
	private bool _isEnabled = true;
	public bool isEnabled { get { return _isEnabled && enabled; } set { _isEnabled = value; } }

	public bool Press()
	{
		if( !isEnabled || !gameObject.activeInHierarchy ) return false;
		current = this;
		EventDelegate.Execute( onClick );
		SendMessage( "OnClick" );
		current = null;
		return true;
	}
}

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }
	public static UITweener current;
	public Style style = Style.Once;
	public float delay, duration = 1f;
	public bool ignoreTimeScale = true;
	public int tweenGroup;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	private float factor, direction = 1f, startTime = -1f;

	public float tweenFactor { get { return factor; } set { factor = Mathf.Clamp01( value ); Sample( factor, false ); } }
	public float amountPerDelta { get { return duration > 0f ? 1f / duration * direction : 1000f * direction; } }

	public void Play( bool forward )
	{
		direction = forward ? 1f : -1f;
		startTime = Time.time + delay;
		enabled = true;
		// NGUI plays on enable; on an inactive object it waits until the object shows.
	}
	public void PlayForward() { Play( true ); }
	public void PlayReverse() { Play( false ); }
	public void ResetToBeginning() { factor = direction < 0f ? 1f : 0f; Sample( factor, false ); startTime = Time.time + delay; }
	public void SetOnFinished( EventDelegate.Callback call ) { EventDelegate.Set( onFinished, call ); }
	public void SetOnFinished( EventDelegate del ) { EventDelegate.Set( onFinished, del ); }
	public void AddOnFinished( EventDelegate.Callback call ) { EventDelegate.Add( onFinished, call ); }

	protected virtual void Start() { if( startTime < 0f ) startTime = Time.time + delay; Sample( factor, false ); }

	protected virtual void Update()
	{
		if( startTime < 0f ) startTime = Time.time + delay;
		if( Time.time < startTime ) return;
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		factor += amountPerDelta * dt;
		if( style == Style.Loop ) { if( factor > 1f ) factor -= 1f; }
		else if( style == Style.PingPong )
		{
			if( factor > 1f ) { factor = 1f - ( factor - 1f ); direction = -1f; }
			else if( factor < 0f ) { factor = -factor; direction = 1f; }
		}
		if( style == Style.Once && ( duration == 0f || factor > 1f || factor < 0f ) )
		{
			factor = Mathf.Clamp01( factor );
			Sample( factor, true );
			enabled = false;
			startTime = -1f;
			current = this;
			EventDelegate.Execute( onFinished );
			current = null;
		}
		else Sample( factor, false );
	}

	public void Sample( float f, bool isFinished ) { OnUpdate( f, isFinished ); }
	protected abstract void OnUpdate( float factor, bool isFinished );
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }
	protected override void OnUpdate( float f, bool done ) { value = from * ( 1f - f ) + to * f; }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }
	protected override void OnUpdate( float f, bool done ) { value = from * ( 1f - f ) + to * f; }
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	public float value
	{
		get { var r = GetComponent<UIRect>(); return r != null ? r.alpha : 1f; }
		set { var r = GetComponent<UIRect>(); if( r != null ) r.alpha = value; }
	}
	protected override void OnUpdate( float f, bool done ) { value = Mathf.Lerp( from, to, f ); }
}

// Key-to-text table per language, read from data/Localization.txt (a header "KEY,lang1,lang2..." and one line a key).
public static class Localization
{
	private static Dictionary<string, string[]> table;
	private static string[] languages;
	private static string current;

	private static void Load()
	{
		if( table != null ) return;
		table = new Dictionary<string, string[]>();
		string path = Path.Combine( AppContext.BaseDirectory, "data", "Localization.txt" );
		var lines = File.Exists( path ) ? File.ReadAllLines( path ) : new[] { "KEY,English" };
		languages = lines[0].Split( ',' ).Skip( 1 ).ToArray();
		foreach( var line in lines.Skip( 1 ) )
		{
			if( line.Length == 0 ) continue;
			// Cells are split at every comma with no quoting, unlike NGUI's CSV reader, which
			// honours quoted cells, so a comma inside a text must be written as &#44;.
			var cells = line.Split( ',' );
			table[cells[0]] = cells.Skip( 1 ).Select( c => c.Replace( "\\n", "\n" ).Replace( "&#44;", "," ) ).ToArray();
		}
	}
	public static string[] knownLanguages { get { Load(); return languages; } }
	public static string language
	{
		get { Load(); return current ?? languages[0]; }
		set
		{
			Load();
			current = languages.Contains( value ) ? value : languages[0];
			foreach( var l in UnityEngine.Object.FindObjectsOfType<UILocalize>() ) l.OnLocalize();
		}
	}
	public static bool Exists( string key ) { Load(); return table.ContainsKey( key ); }
	public static string Get( string key, bool warnIfMissing = true )
	{
		Load();
		if( key == null ) return null;
		if( !table.TryGetValue( key, out var row ) ) { if( warnIfMissing ) Debug.LogWarning( "Localization key not found: " + key ); return key; }
		int i = Array.IndexOf( languages, language );
		string s = i >= 0 && i < row.Length ? row[i] : "";
		return string.IsNullOrEmpty( s ) && row.Length > 0 ? row[0] : s;
	}
}

// Sets the label beside it to the key's text in the current language, again when the language changes.
public class UILocalize : MonoBehaviour
{
	public string key;
	/// <summary>
	/// Only a UILabel is set in this stub, while NGUI's UILocalize also sets an input field's
	/// default text or a sprite's name.
	/// </summary>
	public string value { set { var l = GetComponent<UILabel>(); if( l != null ) l.text = value; } }
	private void OnEnable() { OnLocalize(); }
	/// <summary>
	/// An empty key leaves the label as it is here, while NGUI's UILocalize takes the label's
	/// current text as the key.
	/// </summary>
	internal void OnLocalize() { if( !string.IsNullOrEmpty( key ) ) value = Localization.Get( key ); }
}
