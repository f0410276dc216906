// Stand-in for AudioToolkit's AudioController: plays and stops sounds by name (logged, no sound
// device here), keeps category volumes and paused categories.
using System.Collections.Generic;
using UnityEngine;

public class AudioCategory
{
	public string Name;
	public float Volume = 1f;
	public bool paused;
}

public class AudioObject
{
	public string audioID;
}

public class AudioController : MonoBehaviour
{
	private static readonly Dictionary<string, AudioCategory> categories = new Dictionary<string, AudioCategory>();
	public static readonly List<string> playing = new List<string>();
	public static string music;

	public static AudioCategory GetCategory( string name )
	{
		if( !categories.TryGetValue( name, out var c ) ) categories[name] = c = new AudioCategory { Name = name };
		return c;
	}
	private static AudioObject Log( string what, string id )
	{
		Debug.Log( "AudioController." + what + " " + id );
		return new AudioObject { audioID = id };
	}
	public static AudioObject Play( string id ) { playing.Add( id ); return Log( "Play", id ); }
	/// <summary>
	/// Volume, delay and start time are dropped in this stub, while AudioToolkit plays the sound
	/// with them.
	/// </summary>
	public static AudioObject Play( string id, float volume, float delay = 0f, float startTime = 0f ) { return Play( id ); }
	/// <summary>
	/// The volume, delay and start time are dropped here as well.
	/// </summary>
	public static AudioObject PlayMusic( string id, float volume = 1f, float delay = 0f, float startTime = 0f ) { music = id; return Log( "PlayMusic", id ); }
	public static bool Stop( string id ) { playing.Remove( id ); Log( "Stop", id ); return true; }
	public static void PauseCategory( string name, float fadeOut = 0f ) { GetCategory( name ).paused = true; Log( "PauseCategory", name ); }
	public static void UnpauseCategory( string name, float fadeIn = 0f ) { GetCategory( name ).paused = false; Log( "UnpauseCategory", name ); }
}
