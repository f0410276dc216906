/*
 * Splits the current level's stages into consecutive pages of at most five stage ids and passes
 * them to the base class as scroll items.
 */
using System.Collections.Generic;
using UnityEngine;

public class StageScrollView : ScrollViewBase
{
	readonly int STAGE_COUNT_PER_VIEW = 5;
	
	public void SetDatas()
	{
		List< ScrollViewItemBase.DataBase > datas = this.GetDatas();
		
		base.SetDataList( datas );
	}
	
	private List< ScrollViewItemBase.DataBase > GetDatas()
	{
		List< ScrollViewItemBase.DataBase > datas = new List< ScrollViewItemBase.DataBase >();
		
		int numOfAllPuzzle = SingletonMB< TablePuzzle >.instance.GetPuzzelCount( GlobalData.CurLevel );
		
		int startIndex = SingletonMB< TablePuzzle >.instance.GetStartStageId( GlobalData.CurLevel );
		
		int endIndex = startIndex + numOfAllPuzzle - 1;
		
		StageScrollViewItem.Data data = null;	
		
		// For example, start 101 with 12 stages gives an end of 112 and pages 101-105, 106-110 and
		// 111-112; zero stages gives an empty list.
		for( int i = startIndex ; i <= endIndex ; i += STAGE_COUNT_PER_VIEW )
		{
			data = new StageScrollViewItem.Data( i );	
			
			data.startIndex = i;
			
			data.endIndex = Mathf.Min( i + STAGE_COUNT_PER_VIEW - 1, endIndex );
		
			datas.Add( data );
		}
		
		return datas;
	}
}
