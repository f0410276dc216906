// The start's typed commands: each is sent in as a user's input would be (NGUI's click, EasyTouch's
// touches, the back key, time passing), and show prints what the user would see.
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class Commands
{
	public const string Help = "commands: show | press <button> | scroll <page> | drag <block> <cells> | away | back | step <frames> | wait <seconds> | quit";
	private readonly TextWriter output;
	public bool quit;

	public Commands( TextWriter _output ) { output = _output; }

	public void Run( string line )
	{
		var w = line.Split( new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries );
		if( w.Length == 0 ) return;
		output.WriteLine( "> " + line );
		switch( w[0] )
		{
			case "show": Show(); break;
			case "press": Press( w.Length > 1 ? w[1] : "" ); break;
			case "scroll": Scroll( int.Parse( w[1] ) ); break;
			case "drag": Drag( int.Parse( w[1] ), int.Parse( w[2] ) ); break;
			case "away": Engine.ApplicationPause( true ); Engine.ApplicationPause( false ); Engine.Run( 2f, World.Frame ); Show(); break;
			case "back": Input.PressKey( KeyCode.Escape ); Engine.Run( 1f, World.Frame ); Show(); break;
			case "step": for( int i = int.Parse( w[1] ); i > 0; i-- ) Engine.Step( World.Frame ); break;
			case "wait": Engine.Run( float.Parse( w[1], System.Globalization.CultureInfo.InvariantCulture ), World.Frame ); break;
			case "quit": quit = true; break;
			default: output.WriteLine( Help ); break;
		}
		if( Engine.quitRequested ) { output.WriteLine( "(the game quit)" ); quit = true; }
	}

	// The objects the user sees: the top open popup, else the current screen.
	private static PopupControl Popups { get { return (PopupControl)SceneBuilder.Get( GameManager.instance, "popupControl" ); } }
	private static List<Qualetro.PopupType> OpenPopups { get { return (List<Qualetro.PopupType>)SceneBuilder.Get( Popups, "_openPopups" ); } }
	private static Component CurScene { get { return (Component)SceneBuilder.Get( SceneBuilder.Get( GameManager.instance, "sceneChanger" ), "curScene" ); } }
	private static IEnumerable<GameObject> Visible()
	{
		var popups = (List<PopupBase>)SceneBuilder.Get( Popups, "popups" );
		var shown = OpenPopups.Select( p => popups[(int)p].gameObject ).Where( g => g.activeInHierarchy ).ToList();
		if( shown.Count > 0 ) return new[] { shown.Last() };
		return new[] { CurScene?.gameObject }.Where( g => g != null );
	}
	private static string Short( Transform t ) { return t.parent == null ? t.name : t.parent.name + "/" + t.name; }
	private static string PathOf( Transform t ) { return t.parent == null ? t.name : PathOf( t.parent ) + "/" + t.name; }
	// Shown: active and on the screen, not on a page scrolled aside.
	private static bool Shown( Component c ) { return c.gameObject.activeInHierarchy && Mathf.Abs( Camera.main.WorldToScreenPoint( c.transform.position ).x - Screen.width / 2f ) < Screen.width; }
	// What takes a tap: NGUI buttons, and the toggles that take NGUI's OnClick message themselves.
	private static List<MonoBehaviour> Buttons()
	{
		return Visible().SelectMany( g => g.GetComponentsInChildren<MonoBehaviour>() )
			.Where( b => ( b is UIButton u ? u.isEnabled : b is CustomToggle ) && Shown( b ) ).ToList();
	}

	public void Show()
	{
		output.WriteLine( "screen: " + CurScene?.name );
		var open = OpenPopups;
		if( open.Count > 0 ) output.WriteLine( "popups: " + string.Join( ", ", open ) );
		foreach( var g in Visible() )
		{
			foreach( var l in g.GetComponentsInChildren<UILabel>().Where( l => l.text != "" && Shown( l ) ) )
				output.WriteLine( "  " + Short( l.transform ) + ": " + l.text );
			// Images with no widget of their own here (locks, stars, marks): the art the user sees.
			var marks = g.GetComponentsInChildren<Transform>().Where( t => t.childCount == 0 && t.gameObject.GetComponents<Component>().Length == 1 && Shown( t ) );
			if( marks.Any() ) output.WriteLine( "  shown: " + string.Join( " ", marks.Select( Short ) ) );
		}
		if( GameController.instance != null && GameController.instance.gameObject.activeInHierarchy && GameController.GameBoard != null && open.Count == 0 )
		{
			output.WriteLine( "moves: " + GameController.instance.TotalMove );
			output.Write( BoardText( GameController.GameBoard ) );
			// The hint: the ghost block the solver's next move puts down, beside the block it is for.
			var ghost = new[] { GameController.hintBlock?.hintObj_2, GameController.hintBlock?.hintObj_3 }.FirstOrDefault( g => g != null && g.activeInHierarchy );
			int hinted = Array.FindIndex( GameController.gameObjs, g => g.GetComponent<BlockMovement>().isthiscurrHintObj );
			if( GameController.HintMode && ghost != null && hinted >= 0 )
			{
				float cell = GameController.BoxSize / 100f;
				output.WriteLine( "hint: block " + hinted + " to row " + Mathf.RoundToInt( ( GameController.LeftTopPositon.y - ghost.transform.position.y ) / cell )
					+ ", col " + Mathf.RoundToInt( ( ghost.transform.position.x - GameController.LeftTopPositon.x ) / cell ) );
			}
		}
		var buttons = Buttons();
		var bgm = AudioController.GetCategory( "BGM" );
		if( AudioController.music != null ) output.WriteLine( "music: " + AudioController.music + ( bgm.Volume == 0f || bgm.paused ? " (muted)" : "" ) );
		if( Heyzap.HZBannerAd.showing ) output.WriteLine( "ad banner: showing" );
		output.WriteLine( "buttons: " + string.Join( " ", buttons.Select( b => buttons.Count( x => x.name == b.name ) > 1 ? b.transform.parent.name + "/" + b.name : b.name ).Distinct() ) );
	}

	// The board as text: one character per cell, the block's index (0 is the player), > the exit.
	public static string BoardText( Board board )
	{
		var cells = new char[Board.SIZE, Board.SIZE];
		for( int r = 0; r < Board.SIZE; r++ ) for( int c = 0; c < Board.SIZE; c++ ) cells[r, c] = '.';
		for( int i = 0; i < board._blocks.Length; i++ )
		{
			var b = board._blocks[i];
			for( int k = 0; k < b.Length; k++ )
			{
				int r = b._row + ( b.Orientation == BlockOrientation.Orientation.Vertical ? k : 0 );
				int c = b._col + ( b.Orientation == BlockOrientation.Orientation.Horizontal ? k : 0 );
				if( r < Board.SIZE && c < Board.SIZE ) cells[r, c] = "0123456789abcdefghijklmnopqrstuvwxyz"[i % 36];
			}
		}
		var s = new System.Text.StringBuilder();
		for( int r = 0; r < Board.SIZE; r++ )
		{
			s.Append( "  " );
			for( int c = 0; c < Board.SIZE; c++ ) s.Append( cells[r, c] );
			s.Append( r == board._blocks[0]._row ? " >\n" : "\n" );
		}
		return s.ToString();
	}

	// Presses a shown button whose name or path ends with the given text, as an NGUI tap would.
	private void Press( string name )
	{
		if( Popups.IsBlocked() ) { output.WriteLine( "input is blocked" ); return; }
		var buttons = Buttons();
		var b = buttons.FirstOrDefault( x => x.name == name ) ?? buttons.FirstOrDefault( x => PathOf( x.transform ).EndsWith( name ) );
		if( b == null ) { output.WriteLine( "no button " + name + " shows" ); return; }
		if( b is UIButton u ) u.Press(); else b.SendMessage( "OnClick" );
		Engine.Run( 2f, World.Frame );
		Show();
	}

	// Swipes the shown paged list to the given page, as NGUI's scroll view would.
	private void Scroll( int page )
	{
		foreach( var v in Visible().SelectMany( g => g.GetComponentsInChildren<ScrollViewBase>() ) ) v.ShowPage( page );
		Show();
	}

	// Drags block i by the given cells (right or down when positive), touch by touch as EasyTouch would:
	// the drag starts once the finger has moved, and at release the drag ends before the touch.
	private void Drag( int i, int cells )
	{
		var go = GameController.gameObjs[i];
		var block = GameController.GameBoard._blocks[i];
		var to = block;
		if( block.Orientation == BlockOrientation.Orientation.Horizontal ) to._col += cells; else to._row += cells;
		var a = Camera.main.WorldToScreenPoint( go.transform.position );
		// The finger stops a quarter cell short, as a hand does: the block snaps to the nearest cell.
		var z = Vector3.Lerp( a, Camera.main.WorldToScreenPoint( GameController.GetBlockPosition( to ) ), 1f - 0.25f / Mathf.Abs( cells ) );
		EasyTouch.TouchStart( go, a );
		Engine.Step( World.Frame );
		for( int k = 1; k <= 10; k++ )
		{
			var p = Vector3.Lerp( a, z, k / 10f );
			EasyTouch.TouchDown( go, p );
			if( k == 1 ) EasyTouch.DragStart( go, p );
			Engine.Step( World.Frame );
		}
		// The finger rests on its last point before it is lifted, so the drag's force comes out near zero.
		for( int k = 0; k < 6; k++ ) { EasyTouch.TouchDown( go, z ); Engine.Step( World.Frame ); }
		EasyTouch.DragEnd( go, z );
		EasyTouch.TouchUp( go, z );
		Engine.Run( 2f, World.Frame );
		Show();
	}
}
