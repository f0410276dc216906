/*
 * Keeps the table of collectible characters, each built from a sprite, an unlock condition and a
 * threshold, and answers questions about them by player ID: sprite, prefab, owned state, progress
 * and unlock wording. Init must run first, because it derives every ID from the sprite name,
 * builds the selection order and then sorts the table so that a player ID can be used directly as
 * a list index. It then grants every character that has no unlock condition. GetRewardPlayerIdList
 * compares the counters read through UserStorage with each threshold and returns the characters
 * that now qualify but are not yet owned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerInfos : MonoBehaviour
{
	//--------------------------------------------------------------------
	// 変数
	//--------------------------------------------------------------------

	[SerializeField]
	private Sprite randomSprite;

	/// <summary>
	/// Filled in the Inspector. After Init it is sorted by ID, so playerFixableInfos[id] is the
	/// entry for that player only while the sprite numbers run 1..N with no gaps or repeats.
	/// </summary>
	[SerializeField]
	private List<PlayerFixableInfo> playerFixableInfos;

	/// <summary>
	/// One character's settings. Its getType picks which UserStorage counter is compared with
	/// getValue, and none means the character is owned from the start.
	/// </summary>
	[Serializable]
	private class PlayerFixableInfo
	{
		public Sprite sprite;
		
		// 取得条件
		public Qualetro.PlayerGetType getType = Qualetro.PlayerGetType.none;
		
		// 取得条件数
		public int getValue = 0;
		
		public string title = string.Empty;
		
		// プレイヤーID
		public int ID {
			get {
				return this.m_ID;
			}
			set {
				this.m_ID = value;
			}
		}
		/// <summary>
		/// Stays 0 until InitPlayerIdList sets it from the sprite name.
		/// </summary>
		private int m_ID = 0;
		
		// プレイヤー番号の取得
		// ex) "Sushi_9" -> 9
		public int GetPlayerNumber()
		{
			return int.Parse( this.GetPlayerNumberString() );
		}
		
		// プレイヤーのPrefabパス
		public string GetPrefabPath() {
			// For example, sprite "Sushi_12" loads the Resources prefab at "Sushi/Sushi_12", so
			// prefab names must carry the same number as their sprite.
			return string.Format( "Sushi/Sushi_{0}", this.GetPlayerNumberString() );
		}
		
		// プレイヤー番号の取得
		// ex) "Sushi_9" -> "9"
		private string GetPlayerNumberString() {
			// Takes the second segment after splitting on '_'. A name without '_' throws
			// IndexOutOfRangeException, and text after it that is not an integer makes int.Parse
			// throw.
			return this.sprite.name.Split( '_' )[ 1 ];
		}
	}
	
	// プレイヤー取得リスト
	private List<int> _playerIdListForSelectOrder;

	// 取得条件・数で出力するときの文字列
	private Dictionary< Qualetro.PlayerGetType, string > _conditionStrings;

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init()
	{
		// The order matters: IDs are assigned and the list is sorted before InitDefaultPlayers
		// reads each ID.
		this.InitPlayerIdList();
		this.InitDefaultPlayers();
		this.InitConditionString();
		
		// The long tick count is cast to int, which keeps its low 32 bits, so the seed changes
		// from launch to launch.
		UnityEngine.Random.seed = ( int )System.DateTime.Now.Ticks;
	}
	
	/// <summary>
	/// 取得条件・数で出力するときの文字列の初期化
	/// </summary>
	private void InitConditionString()
	{
		this._conditionStrings = new Dictionary< Qualetro.PlayerGetType, string >();
		this._conditionStrings.Add( Qualetro.PlayerGetType.playGames , "PS_UI_0029" ); // {0}つのステージを遊ぶ
		this._conditionStrings.Add( Qualetro.PlayerGetType.stars     , "PS_UI_0030" ); // {0}つの★
		this._conditionStrings.Add( Qualetro.PlayerGetType.openLevel , "PS_UI_0031" ); // {0}のステージを開く
		this._conditionStrings.Add( Qualetro.PlayerGetType.pushTimes , "PS_UI_0035" ); // {0}回数スライド
		this._conditionStrings.Add( Qualetro.PlayerGetType.playDays  , "PS_UI_0032" ); // {0}日プレイ
		this._conditionStrings.Add( Qualetro.PlayerGetType.hintUseTimes, "PS_UI_0033" ); // {0}回スペシャル
		this._conditionStrings.Add( Qualetro.PlayerGetType.myPlayerNum, "PS_UI_0034" ); // {0}枚持つ
	}
	
	/// <summary>
	/// プレイヤー取得条件を文字列で返す
	/// </summary>
	public string GetCondition( int _playerID )
	{
		var type = GameManager.instance.GetPlayerGetType( _playerID );
		var num  = GameManager.instance.GetPlayerGetValue( _playerID );
		
		// Looks up the localization key for the condition type and puts the threshold into its
		// {0}. A type with no entry, such as none, makes the dictionary throw
		// KeyNotFoundException.
		return string.Format( Localization.Get( this._conditionStrings[ type ], true ), num );
	}

	/// <summary>
	/// プレイヤーセレクト順のプレイヤーIDリストを返す
	/// </summary>
	public List<int> GetPlayerIdListForSelectOrder()
	{
		return this._playerIdListForSelectOrder;
	}

	/// <summary>
	/// プレイヤーのテクスチャーを返す
	/// </summary>
	public Texture GetPlayerTexture( int _id )
	{
		return this.GetPlayerSprite( _id ).texture;
	}
	
	/// <summary>
	/// プレイヤーのスプライトを返す
	/// </summary>
	public Sprite GetPlayerSprite( int _id )
	{
		// ランダム
		if ( _id == -1 ) {
			// -1 is the "random" slot that InitPlayerIdList puts at the front of the selection
			// list.
			return this.randomSprite;
		}

		return this.playerFixableInfos[ _id ].sprite;
	}
	
	/// <summary>
	/// プレイヤーのPrefabを返す
	/// </summary>
	public GameObject GetPlayerPrefab( int _id )
	{
		int index = _id;
		
		// ランダム
		if ( _id == -1 ) {
			var playerIDs = UserStorage.MyPlayers;
			// The random slot resolves to one of the already owned players, picked uniformly on
			// each call, so repeated loads can return different prefabs.
			index = playerIDs[ UnityEngine.Random.Range( 0, playerIDs.Length ) ];
		}
		
		return Resources.Load< GameObject>( this.playerFixableInfos[ index ].GetPrefabPath() );
	}
	
	/// <summary>
	/// プレイヤーを持っているかどうかを返す
	/// </summary>
	public bool HasPlayer( int _id )
	{
		return UserStorage.HasPlayer( _id );
	}

	/// <summary>
	/// プレイヤー獲得の進捗率を返します。
	/// </summary>
	public float GetPlayerRewardProcessRate( int _playerID )
	{
		// データの取得
		var value = UserStorage.GetGameEventValue( this.playerFixableInfos[ _playerID ].getType );
		// Example: a threshold of 50 stages with 30 played gives 0.6, and 80 played is clamped to
		// 1.
		var max   = this.GetPlayerGetValue( _playerID );
		
		// 進捗率の計算
		return Mathf.Clamp( ( float )value / max, 0 , 1 );
	}
	
	/// <summary>
	/// プレイヤー報酬獲得値を返します
	/// </summary>
	public int GetPlayerGetValue( int _playerID )
	{
		return this.playerFixableInfos[ _playerID ].getValue;
	}
	
	/// <summary>
	/// 条件を満たしているのに報酬の渡されてないプレイヤーのIDリストを返す
	/// </summary>
	public List<int> GetRewardPlayerIdList()
	{
		// プレイヤー報酬リストの作成
		var list = new List<int>();
		for ( int i = 0; i < this.playerFixableInfos.Count; i++ ) {
			// 獲得条件がない場合はスルー
			if ( this.playerFixableInfos[ i ].getType == Qualetro.PlayerGetType.none ) {
				continue;
			}
			
			// 条件チェック
			if ( this.playerFixableInfos[ i ].getType == Qualetro.PlayerGetType.myPlayerNum ) {
				// 別でチェック
				continue;
			} 
			
			// First pass: compares each condition except myPlayerNum with its counter, such as
			// stages played or stars earned.
			var value = UserStorage.GetGameEventValue( this.playerFixableInfos[ i ].getType );
			
			// 条件を満たしているかどうか
			if ( value < this.playerFixableInfos[ i ].getValue ) {
				continue;
			}

			if ( this.HasPlayer( this.playerFixableInfos[ i ].ID ) ) {
				continue;
			}
			
			list.Add( this.playerFixableInfos[ i ].ID );
		}
		
		// プレイヤー報酬リストの作成(myPlayerNum)
		var haveNum    = UserStorage.GetGameEventValue( Qualetro.PlayerGetType.myPlayerNum );
		var newHasNum  = list.Count;
		var totalNum = haveNum + newHasNum;
		
		for ( int j = 0; j < this.playerFixableInfos.Count; j++ ) {
			// 獲得条件がmyPlayerNumでない場合はスルー
			if ( this.playerFixableInfos[ j ].getType != Qualetro.PlayerGetType.myPlayerNum ) {
				continue;
			}
			
			if ( totalNum < this.playerFixableInfos[ j ].getValue ) {
				continue;
			}
			
			if ( this.HasPlayer( this.playerFixableInfos[ j ].ID ) ) {
				continue;
			}

			list.Add( this.playerFixableInfos[ j ].ID );
		}
		
		return list;
	}
	
	/// <summary>
	/// プレイヤーの開放タイプを返す
	/// </summary>
	public Qualetro.PlayerGetType GetPlayerGetType( int _playerID )
	{
		return this.playerFixableInfos[ _playerID ].getType;
	}
	
	/// <summary>
	/// プレイヤーIDリストを初期化する
	/// </summary>
	private void InitPlayerIdList()
	{
		for ( int i = 0; i < this.playerFixableInfos.Count; i++ ) { // プレイヤー番号からプレイヤーIDを取得して保存する
			// The player ID is the sprite number minus one, so "Sushi_1" becomes ID 0.
			this.playerFixableInfos[ i ].ID = this.playerFixableInfos[ i ].GetPlayerNumber() - 1;
		}
		// プレイヤーセレクト順のプレイヤーIDリストを作る
		this._playerIdListForSelectOrder = new List<int>();
		// The random slot always comes first in the selection order.
		this._playerIdListForSelectOrder.Add( -1 ); // ランダム
		for ( int i = 0; i < this.playerFixableInfos.Count; i++ ) {
			this._playerIdListForSelectOrder.Add( this.playerFixableInfos[ i ].ID );
		}
		// プレイヤーIDでソートしておく
		this.playerFixableInfos.Sort( ( _a , _b ) => _a.ID - _b.ID );
	}
	
	/// <summary>
	/// 初期プレイヤーの追加
	/// </summary>
	private void InitDefaultPlayers()
	{
		for ( int i = 0; i < this.playerFixableInfos.Count; i++ ) {
			// すでにその手に入れているかどうかは内部で勝手にチェックしているので、何回でもoKっす
			if ( this.playerFixableInfos[ i ].getType == Qualetro.PlayerGetType.none ) {
				// AddDefaultPlayer ignores characters that are already owned, so running this on
				// every Init grants each free character only once.
				UserStorage.AddDefaultPlayer( this.playerFixableInfos[ i ].ID );
			}
		}
	}
}
