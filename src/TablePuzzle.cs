/*
 * Loads every puzzle row from the bundled puzzles.db SQLite file once and groups the rows by level
 * in read order. Stage queries are answered by offsetting a stage id from the level's first id.
 * Each puzzle keeps its map as space-separated block records and builds a new Board on demand,
 * with the player block moved to the front. Init must run before any getter, because the getters
 * index the level dictionary directly.
 */
using Community.CsharpSqlite.SQLiteClient;
using System.Collections.Generic;
using System.Data;
using UnityEngine;

public class TablePuzzle : SingletonMB<TablePuzzle>
{
	private bool init = false;
	/// <summary>
	/// Maps a level number to its puzzles in the order the rows were read; lookups go by position,
	/// so stage ids within a level are expected to be consecutive.
	/// </summary>
	private Dictionary<int, List<PuzzleInfo>> puzzles = new Dictionary<int, List<PuzzleInfo>>();

	public void Init()
	{
		if( init )
		{
			return;
		}

		// 데이터 베이스 접속
		string connStr = SQLiteUtil.GetConnectionString("puzzles.db");
		IDbConnection dbConn = new SqliteConnection( connStr );
		dbConn.Open();

		// 데이터를 조회합니다
		IDbCommand cmd = dbConn.CreateCommand();
		cmd.CommandText = "SELECT *FROM puzzles";
		IDataReader reader = cmd.ExecuteReader();

		// 데이터 조회해서 데이터 테이블에 값을 넣습니다
		Qualetro.Level  level = Qualetro.Level.none;
		int id = 0 ;
		int index = 0 ;
		int moves = 0 ;
		string map = string.Empty;
		int rewardNum = 0 ;

		while( reader.Read() ) 
		{ 
			// Column 4 is the stage id, and rows whose id is 0 are skipped; column 1 is the level,
			// 2 the minimum moves, 3 the map string and 5 the reward number.
			index = reader.GetInt32(4);
			if( index == 0 )
			{
				continue ;
			}
			else
			{
				id = index ;
			}

			level = (Qualetro.Level)reader.GetInt32(1);
			
			moves = reader.GetInt32(2);
			map = reader.GetString(3);
			rewardNum = reader.GetInt32(5);
			AddPuzzle( level, id, map, moves ,rewardNum);
		}
		reader.Close();
		reader = null;
		
		cmd.Dispose();
		cmd = null;
		
		dbConn.Close();
		dbConn = null;
		
		init = true;
	}

	public Board GetPuzzle( Qualetro.Level _level, int _id )
	{
		return GetPuzzleInfo(_level,_id).CreateBoard();
	}

	public int GetMinMove( Qualetro.Level _level, int _id )
	{
		return GetPuzzleInfo(_level,_id).minMove;
	}

	public int GetRewardNum( Qualetro.Level _level, int _id )
	{
		return GetPuzzleInfo(_level,_id).rewardNum;
	}

	public int GetPuzzelCount( Qualetro.Level _level )
	{
		return puzzles[(int)_level].Count;
	}
	
	/// <summary>
	/// 레벨의 시작 단계 번호(id)을 얻습니다.
	/// </summary>
	public int GetStartStageId( Qualetro.Level _level )
	{
		return puzzles[(int)_level][0].GetID();
	}
	
	/// <summary>
	/// 레벨의 마지막 단계 수를 얻습니다.
	/// </summary>
	public int GetEndStageID( Qualetro.Level _level )
	{
		// Example: a level whose first id is 21 and which has 20 puzzles ends at 21 + 20 - 1 = 40.
		return this.GetStartStageId(_level) + TablePuzzle.instance.GetPuzzelCount(_level) - 1;
	}
	
	/// <summary>
	/// 해당 번호가 몇 단계인지 구합니다.
	/// </summary>
	public int GetStageNumber(Qualetro.Level _level , int _id)
	{
		// Example: id 25 in a level starting at 21 is stage 25 - 21 + 1 = 5.
		return _id - this.GetStartStageId(_level) + 1 ;
	}

	private PuzzleInfo GetPuzzleInfo(Qualetro.Level _level, int _id)
	{
		int index = _id - this.GetStartStageId( _level );			
		List<PuzzleInfo> levelPuzzles = puzzles[(int)_level];

		// An id past the end of the level returns the level's last puzzle instead of throwing.
		if (levelPuzzles.Count <= index) {
			return levelPuzzles[levelPuzzles.Count - 1];
		}

		return levelPuzzles[index];
	}


	private void AddPuzzle( Qualetro.Level _level,int _id, string _map, int _minMove ,int _rewardNum)
	{
		int levelId = (int)_level;
		
		if (!puzzles.ContainsKey(levelId)) {
			puzzles.Add(levelId, new List<PuzzleInfo>());
		}
		
		puzzles[levelId].Add(new PuzzleInfo(_level,_id, _map, _minMove, _rewardNum));
	}

	private class PuzzleInfo
	{
		public int minMove ;
		public int rewardNum;

		private int id = -1;
		private string[] blockInfos;
		
		public PuzzleInfo ( Qualetro.Level _level , int _id, string _map, int _minMove, int _rewardNum ) 
		{
			// Trailing whitespace is trimmed so Split(' ') does not produce an empty final record.
			_map = _map.TrimEnd ();

			blockInfos= _map.Split(' ');
			id = _id;
			minMove = _minMove;
			rewardNum = _rewardNum;
		}
		
		public Board CreateBoard() 
		{
			List<Block> myList = new List<Block>();
			int playerIndex = -1 ;
			string[] array = null;
			
			for(int i =0 ; i < blockInfos.Length ; ++i)
			{
				// Each record is col,row,dir,type,length; for example "2,3,1,0,2" parses as column
				// 2, row 3, horizontal, type 0, length 2.
				array = blockInfos[i].Split (',');
				myList.Add (this.ConvertIntoBlock(array));
				if (this.GetBlockType(array) == (int)BlockData.BlockType.player) { playerIndex = myList.Count-1 ; }
			}

			// The player block is moved to index 0 of the array given to Board; if several records
			// are players, the last one read wins.
			Block block = myList[playerIndex];
			myList.RemoveAt(playerIndex);
			myList.Insert(0, block);

			return new Board( myList.ToArray() );
		}

		public int GetID()
		{
			return this.id;
		}
		
		private int GetBlockType(string[] _blockInfo)
		{
			return int.Parse(_blockInfo[3]);
		}
		
		private Block ConvertIntoBlock(string[] _blockInfo) 
		{
			int col = int.Parse(_blockInfo[0]);
			int row = int.Parse(_blockInfo[1]);
			int dir = int.Parse(_blockInfo[2]);
			int type    = this.GetBlockType(_blockInfo);
			int length  = int.Parse(_blockInfo[4]);
			// Direction 0 means vertical and any other value horizontal; type only selects the
			// player block and is not passed to Block.
			BlockOrientation.Orientation orientation = (dir == 0) ? BlockOrientation.Orientation.Vertical : BlockOrientation.Orientation.Horizontal;
			
			// Block takes row before column, the reverse of the record order.
			return new Block(orientation, row, col , length);
		}

		private void CheckMapString(Qualetro.Level _level, int _id , string[] _blockInfos)
		{
			for(int i=0; i<_blockInfos.Length; ++i)
			{
				string[] array = _blockInfos[i].Split(',');
				if(array.Length != 5 )
				{
					Debug.LogError( string.Format("invalid element count - Level: {0}, id: {1}",_level,_id) );
				}
			}
		}

	}

}
