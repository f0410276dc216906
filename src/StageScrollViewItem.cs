/*
 * One scroll row: SetData hides every child StageButton, then sets and shows one button per stage
 * id from startIndex to endIndex.
 */
using UnityEngine;

public class StageScrollViewItem : ScrollViewItemBase
{
	public class Data : DataBase
	{
		public int startIndex;
		public int endIndex;

		public Data( int _dataID ) : base( _dataID )
		{
		}
	}
	
	Data realData;
	
	StageButton[] stageButtons;
	
	public override void SetData( DataBase _data )
	{
		base.SetData( _data );
		
		this.realData = _data as Data;
		
		for( int i = 0 ; i < stageButtons.Length ; i++)
		{
			this.stageButtons[ i ].gameObject.SetActive( false );	
		}
		
		int index = -1;
		
		for( int i = realData.startIndex ; i <= realData.endIndex ; i++)
		{
			index = i - realData.startIndex;
			
			// The row needs at least endIndex-startIndex+1 buttons, which is five for
			// StageScrollView's pages.
			this.stageButtons[ index ].Set( i );	
			
			this.stageButtons[ index ].gameObject.SetActive( true );	
		}
	}

	void Awake()
	{
		// Passing true includes inactive children, so hidden buttons are still found.
		this.stageButtons = this.GetComponentsInChildren< StageButton >( true );	
	}
}
