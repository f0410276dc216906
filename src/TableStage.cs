/*
 * Holds each stage's progress for levels 0 to 4: whether it is cleared or locked, its stars and
 * its best move count. Init loads the data from UserStorage, and each stage is written back on its
 * own as a "cleared|locked|stars|bestMove" string. Stage ids come from TablePuzzle, so
 * TablePuzzle.Init must run before Init here, and a stage's list index is its id minus the level's
 * first id. Clearing a stage keeps the higher star count and the lower move count, saves the stage
 * and unlocks the next one.
 */
using UnityEngine;
using System.Collections.Generic;
using Qualetro;

public class TableStage : SingletonMB<TableStage>
{	
	private class StageData {
		public bool cleared ;
		public bool locked = true ;
		
		public int starNum ;	// 별 갯수
		
		public int bestMove; // 클리어 했을 때 베스트 무브
		
		/// <summary>
		/// 기본 생성자
		/// </summary>
		public StageData( Level _level, int _stageID ) {
			// Only the stage with id 1 in level 0 starts unlocked; every other stage without saved
			// data starts locked.
			bool firstLockStage = ( _level == Level.beginner ) && ( _stageID == 1);
			this.locked=!firstLockStage;
		}
		
		public StageData( Level _level, int _stageID , string _info) {
			// string 데이터 시 분리
			string[] stringInfo = _info.Split ('|');
			
			// 파싱한 정보를 데이터 객체로 변환
			this.cleared =			int.Parse(stringInfo[0])==1 ? true : false;
			// Example: "1|0|3|12" reads as cleared, unlocked, 3 stars and a best of 12 moves.
			this.locked =			int.Parse(stringInfo[1])==1 ? true : false;
			this.starNum =			int.Parse(stringInfo[2]);
			this.bestMove =			int.Parse(stringInfo[3]);
		}
		
		// 데이터 -> string 으로 변환 반환
		public string ConvertString()
		{
			return string.Format("{0}|{1}|{2}|{3}",(cleared) ? 1 : 0 , (locked) ? 1 : 0 , starNum ,  bestMove );
		}
	}
	
	
	private Dictionary<int, List<StageData> > stageDatas;
	
	
	#region 초기화
	public void Init() {
		// 데이터 생성
		stageDatas = new Dictionary<int, List<StageData> >();
		
		// Levels 0 to 4 are loaded here; IsFinalLevel treats level 5 and above as final.
		int levelMax = 5;
		Level level = Level.none;
		
		for (int i=0; i<levelMax; ++i)
		{
			level = (Level)i;
			int STAGE_ID_START = TablePuzzle.instance.GetStartStageId(level);
			int STAGE_ID_END   = TablePuzzle.instance.GetEndStageID(level);
			
			string key = string.Empty ;
			StageData new_data = null;
			
			for (int j = STAGE_ID_START; j <= STAGE_ID_END; ++j)
			{
				// ID에 사용할키를 생성 ( 레벨키 + "_" + 스테이지키 )
				key = this.GetKey(level,j);
				
				// 저장되있는 데이터 유무 체크
				if ( UserStorage.HasKey( key ) ) 
				{	// 있다면 데이터를 가져옴
					new_data = new StageData( level, j , UserStorage.GetString( key ) );
				} 
				else 
				{	// 없다면 초기 데이터 생성
					new_data = new StageData( level, j );
				}
				
				// 리스트에 데이터 추가
				if( !stageDatas.ContainsKey( i ) )
				{
					stageDatas.Add( i , new List<StageData>() );
				}

				stageDatas[i].Add( new_data );
			}
		}
	}
	#endregion
	
	#region 별관련
	public int GetClearedStageNum( Level _level )
	{
		List<StageData> ret = stageDatas[(int)_level].FindAll(e => e.cleared == true );
		return ret.Count;
	}
	
	public int GetStarNum(Level _level,int _stageID)
	{
		return this.GetStageData( _level, _stageID ).starNum;
	}
	
	// 총 합달성한 갯수
	public int GetTotalMyStarNum(Level _level)
	{
		int num = 0;
		List<StageData> ret = stageDatas[(int)_level].FindAll(e => e.cleared == true );
		for (int i = 0; i < ret.Count; i++)
		{
			num += ret[i].starNum;
		}
		return num;
	}
	
	// 스테이지 모든 별의 숫자 가져오기
	public int GetTotalStarNum(Level _level)
	{
		// Three stars per puzzle, so a level of 20 puzzles has 60.
		return TablePuzzle.instance.GetPuzzelCount(_level) * 3;
	}
	
	public void SetStarNum(Level _level,int _stageID,int _starNum)
	{
		this.GetStageData(_level,_stageID).starNum = _starNum;
	}
	#endregion
	
	#region 클리어 관련
	public bool IsCleared(Level _level, int _stageID)
	{
		return this.GetStageData(_level, _stageID).cleared;
	}
	
	public void SetStageClear(Level _level,int _stageID,int _starNum ,int _totalMove)
	{
		StageData clearStage = this.GetStageData(_level, _stageID);
		
		clearStage.cleared = true;
		
		// Stars only ever rise; a replay that earns fewer stars keeps the old count.
		if( clearStage.starNum < _starNum)
		{
			clearStage.starNum = _starNum ;
		}
		
		// A best move of 0 or less means none is recorded yet. Example: with a best of 15, a clear
		// in 12 moves stores 12, while a clear in 18 keeps 15.
		if( clearStage.bestMove <= 0 || _totalMove < clearStage.bestMove )
		{
			clearStage.bestMove = _totalMove ;
		}
		
		Save(_level,_stageID);
		// For the last stage, GetStageData returns null for id + 1, so Unlock does nothing.
		Unlock(_level, _stageID + 1);

		
		// The running star total in UserStorage is refreshed after every clear.
		UserStorage.UpdateTotalMyStarNum();
	}
	#endregion
	
	#region 언락 관련
	/// <summary>
	/// When AllStageOpen is set it overrides the stored lock state without changing it.
	/// </summary>
	public bool IsLocked(Level _level, int _stageID)
	{
		// 모든 스테이지 개방중이면 잠겨있지 않음
		if( UserStorage.AllStageOpen )
		{
			return false ;
		}
		
		return GetStageData(_level, _stageID).locked ;
	}
	
	public void Unlock(Level _level, int _stageID)
	{
		StageData stage = GetStageData(_level, _stageID);
		if (null != stage) 
		{
			stage.locked = false;
			Save(_level, _stageID);
		}
	}
	
	public void UnlockLevel(Level _level) 
	{
		if( this.IsFinalLevel(_level) ) { return ; }
		
		int stageID = TablePuzzle.instance.GetStartStageId(_level);
		Unlock(_level, stageID);
		// Levels 5 and above return early, so only lower levels are stored as OpenLevel.
		UserStorage.OpenLevel = (int)_level;
	}
	#endregion
	
	
	#region 최단 회수 관련
	public int GetBestMoves( Level _level, int _stageID  )
	{
		return GetStageData(_level, _stageID).bestMove ;
	}
	
	public int SetBestMove( Level _level, int _stageID , int _bestMove )
	{
		// Overwrites the value without comparing it to the old one and without saving it; the next
		// Save for this stage writes it, and the new value is returned.
		return GetStageData(_level, _stageID).bestMove = _bestMove;
	}
	#endregion
	
	public bool IsFinalLevel(Level _level)
	{
		return ( Level.count <= _level ) ;
	}
	
	private void Save(Level _level, int _stageID)
	{
		int index = this.ConvertStageIdToIndex(_level, _stageID);
		
		string convertStr = stageDatas[(int)_level][index].ConvertString();
		
		UserStorage.SetString( this.GetKey( _level, _stageID ) , convertStr );
	}
	
	private StageData GetStageData(Level _level, int _stageID)
	{
		int index = this.ConvertStageIdToIndex(_level, _stageID);
		// An id past the end of the level yields null.
		if (index < stageDatas[(int)_level].Count) 
		{
			return stageDatas[(int)_level][index];
		}
		return null;
	}
	
	private string GetKey(Level _level , int _stageID)
	{
		// Example: level 2, stage 41 gives the key "2_41".
		return string.Format("{0}_{1}", (int)_level , _stageID );
	}
	
	
	/// <summary>
	/// Stage 아이디를 index로 변환
	/// </summary>
	private int ConvertStageIdToIndex(Level _level, int _stageID) 
	{
		int STAGE_ID_START = TablePuzzle.instance.GetStartStageId(_level);
		return _stageID - STAGE_ID_START ;
	}	
}
