// Stand-in for iTween: MoveTo over the engine stand-in's frame clock, StopByName, and the
// "oncomplete" message sent by name to "oncompletetarget" (or the moved object) when the move ends.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInOutQuad, easeOutQuad }
	private string tweenName;
	private Vector3 from, to;
	private float time, elapsed;
	private GameObject completeTarget;
	private string complete;

	public static Hashtable Hash( params object[] args )
	{
		var h = new Hashtable();
		for( int i = 0; i + 1 < args.Length; i += 2 ) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo( GameObject target, Hashtable args )
	{
		var t = target.AddComponent<iTween>();
		t.tweenName = args["name"] as string;
		t.from = target.transform.position;
		t.to = (Vector3)args["position"];
		t.time = args.ContainsKey( "time" ) ? System.Convert.ToSingle( args["time"] ) : 1f;
		t.completeTarget = ( args["oncompletetarget"] as GameObject ) ?? target;
		t.complete = args["oncomplete"] as string;
	}

	public static void StopByName( GameObject target, string name )
	{
		foreach( var t in target.GetComponents<iTween>() ) if( t.tweenName == name ) Destroy( t );
	}

	private void Update()
	{
		elapsed += Time.deltaTime;
		float f = time <= 0f ? 1f : Mathf.Clamp01( elapsed / time );
		transform.position = Vector3.Lerp( from, to, f );
		if( f < 1f ) return;
		Destroy( this );
		if( complete != null ) completeTarget.SendMessage( complete );
	}
}
