// Stand-in for EasyTouch: the touch and drag events with the Gesture that TouchChecker reads.
// The start raises them (Touch/Drag) as EasyTouch would for a finger on the picked object.
using UnityEngine;

public class Gesture
{
	public GameObject pickObject;
	public Vector2 position;
}

public static class EasyTouch
{
	public delegate void TouchStartHandler( Gesture gesture );
	public static event TouchStartHandler On_TouchStart, On_TouchDown, On_TouchUp, On_DragStart, On_DragEnd;

	private static Gesture At( GameObject target, Vector3 screen )
	{
		Input.mousePosition = screen;
		return new Gesture { pickObject = target, position = screen };
	}
	public static void TouchStart( GameObject target, Vector3 screen ) { On_TouchStart?.Invoke( At( target, screen ) ); }
	public static void TouchDown( GameObject target, Vector3 screen ) { On_TouchDown?.Invoke( At( target, screen ) ); }
	public static void TouchUp( GameObject target, Vector3 screen ) { On_TouchUp?.Invoke( At( target, screen ) ); }
	public static void DragStart( GameObject target, Vector3 screen ) { On_DragStart?.Invoke( At( target, screen ) ); }
	public static void DragEnd( GameObject target, Vector3 screen ) { On_DragEnd?.Invoke( At( target, screen ) ); }
}
