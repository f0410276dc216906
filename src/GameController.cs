/*
 * Runs one stage of the sliding-block puzzle and everything around it: loading boards, counting
 * and undoing moves, solver hints, stage and level navigation, and the clear flow. Init creates
 * the hint ghost blocks and subscribes to game events. Set wires the buttons and loads the stage,
 * and SetPuzzle builds the block objects and refreshes the labels, stars, stage buttons and entry
 * reward popup. Moves flow through the TotalMove setter, which recolors the counter and enables
 * Retry and Undo, while Undo pops records from the static blockpositionList. A hint runs a BFS in
 * GetSolution, then SetHint compares the solution step at hintMove with the current board to place
 * a ghost block and arrow. LevelClear rates and stores the clear, and OpenClearPopup and
 * HandleRewardStageClearAct chain the result popups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Qualetro.EventBusSystem;
using static BlockOrientation;


public class GameController : MonoBehaviour
{
	/// <summary>
	/// Set to true once GetSolution finishes, and cleared by ClearStage and OnPauseHint. While
	/// true, Undo restores the move count from the undo record, and stage moves ask for
	/// confirmation.
	/// </summary>
	public static bool HintMode = false;

	// 블록판 정보 처리
	public Vector2 LeftTopPos;
	/// <summary>
	/// Static copy of LeftTopPos, written in Set so that the static GetBlockPosition and
	/// GetExitPosition work without an instance.
	/// </summary>
	public static Vector2 LeftTopPositon;
	/// <summary>
	/// Static copy of boxSize, written in Set.
	/// </summary>
	public static float BoxSize;


	/// <summary>
	/// Exposed through DragFactor. Set adds 0.003 to this serialized value through InitDragFactor,
	/// so the default 0.1 becomes 0.103.
	/// </summary>
	[SerializeField]
	private float dragFactor = 0.1f;

	[SerializeField]
	private UIButton btnDragFactorDown;
	[SerializeField]
	private UIButton btnDragFactorUp;
	[SerializeField]
	private UILabel lblDragFactor;

	[SerializeField]
	private UIButton btnPause;
	[SerializeField]
	private UIButton btnRetry;
	[SerializeField]
	private UIButton btnUnDo;
	[SerializeField]
	private HintButton btnHint;

	[SerializeField]
	private UILabel lblBestMoves;
	[SerializeField]
	private UILabel lblCurrentMoves;
	[SerializeField]
	private UILabel lblLevel;
	[SerializeField]
	private UILabel lblStage;
	[SerializeField]
	private GameObject transObj;
	[SerializeField]
	private List<GameObject> stars;
	[SerializeField]
	private UIButton btnStagePrev;
	[SerializeField]
	private UIButton btnStageNext;
	/// <summary>
	/// Cell size in hundredths of a world unit: GetBlockPosition divides it by 100, so 76 gives
	/// 0.76 units per cell.
	/// </summary>
	public float boxSize = 76f;
	/// <summary>
	/// Holds the current stage ID. Set copies it from GlobalData.CurStageID, and SetNewStage writes
	/// it back before loading.
	/// </summary>
	public int currStageID = 1;

	public enum Difficulty { Easy, Medium, Hard }
	public static Difficulty currDifficulty = Difficulty.Easy;


	public static Board GameBoard;

	/// <summary>
	/// Undo record. index addresses both gameObjs and GameBoard._blocks, block is the state Undo
	/// restores, and SolutionBoardNo becomes TotalMove when undoing in hint mode.
	/// </summary>
	public struct blockdata
	{
		public int index;
		public int order;
		public Block block;
		public int SolutionBoardNo;
		public blockdata(int _index, int _order, Block _block, int _SolutionBoardNo)
		{
			index = _index;
			order = _order;
			block = _block;
			SolutionBoardNo = _SolutionBoardNo;
		}
	}

	public GameObject HintArrow;
	public GameObject Solvingobj;
	public int touchOrder = 0;

	private int totalMove = 0;
	/// <summary>
	/// Setting the count recolors the label by CalcClearResult. With bestMoves 10, counts up to 13
	/// are green, 14 to 17 orange, and 18 and above red. Retry and Undo are enabled only when the
	/// count is above zero.
	/// </summary>
	public int TotalMove
	{
		get { return totalMove; }
		set
		{
			totalMove = value;
			var result = CalcClearResult ();
			var col = new Color (0.30588236f, 0.56078434f, 0.06274510f);
			switch (result) {
			case Qualetro.GameClearResult.perfact:
				col = new Color (0.30588236f, 0.56078434f, 0.06274510f);
				break;
			case Qualetro.GameClearResult.great:
				col = new Color (0.83921570f, 0.51764706f, 0);
				break;
			case Qualetro.GameClearResult.good:
				col = new Color (0.98823530f, 0.35294120f, 0.15686275f);
				break;
			default:
				break;
			}
			lblCurrentMoves.color = col;
			lblCurrentMoves.text = TotalMove.ToString ();
			bool hasLog = 0 < TotalMove;
			btnRetry.isEnabled = hasLog;
			btnUnDo.isEnabled = hasLog;
		}
	}

	/// <summary>
	/// Undo stack shared across the class; the last element is the most recent move. ClearStage
	/// empties it.
	/// </summary>
	public static List<GameController.blockdata> blockpositionList = new List<GameController.blockdata>();

	public static GameController instance
	{
		get;
		private set;
	}
	public static GameObject[] gameObjs;

	//Controller의 값을 넘겨줌

	public float DragFactor
	{
		get
		{ 
			return dragFactor;
		}
	}

	private int hintMove = 0;

	/// <summary>
	/// Filled by GetSolution. SetHint reads sln.Moves at index hintMove.
	/// </summary>
	public static BoardSolution sln = null;

	public static HintBlock hintBlock = null;

	private Qualetro.GameClearResult clearResult;
	private int clearStarNum;

	private bool levelClear = false;

	private bool isUndoing = false;
	private int bestMoves = 0;

	private bool canReceiveReward = false;
	/// <summary>
	/// The last stage ID of the current level; it is compared with currStageID.
	/// </summary>
	private int EndStageID {
		get {
			return SingletonMB<TablePuzzle>.instance.GetEndStageID (GlobalData.CurLevel);
		}
	}


	//게임 초기화
	public void Init ()
	{
		// Creating HintBlock here means the hint paths in SetHintObjArrows and OnPauseHint depend
		// on Init having run.
		btnHint.Init (OnUseHint, OnPauseHint);
		hintBlock = new HintBlock ();

		EventBus.Subscribe<Qualetro.GameEventType> (OnGameEvent);
	}

	/// <summary>
	/// Makes this the static instance, copies the layout values into the statics, resets the count,
	/// wires the buttons and loads the stage. NGUI's EventDelegate.Set replaces existing handlers,
	/// so calling this again does not stack clicks.
	/// </summary>
	public void Set ()
	{
		instance = this;
		currStageID = GlobalData.CurStageID;
		BoxSize = boxSize;
		LeftTopPositon = LeftTopPos;

		InitDragFactor ();

		lblStage.text = SingletonMB<TablePuzzle>.instance.GetStageNumber (GlobalData.CurLevel, currStageID).ToString ();
		TotalMove = 0;

		EventDelegate.Set (btnPause.onClick, delegate {
			OpenPausePanel ();
		});
		EventDelegate.Set (btnRetry.onClick, delegate {
			EventBus.Dispatch<Qualetro.GameEventType>(Qualetro.GameEventType.ClickIngameButton, "Retry");	
			Replay ();
		});
		EventDelegate.Set (btnUnDo.onClick, delegate {
			EventBus.Dispatch<Qualetro.GameEventType>(Qualetro.GameEventType.ClickIngameButton, "UnDo");	
			Undo ();
		});

		EventDelegate.Set (btnStagePrev.onClick, OnClick_StagePrev);
		EventDelegate.Set (btnStageNext.onClick, OnClick_StageNext);

		GameBoard = GetPuzzle (GlobalData.CurStageID);
		SetPuzzle(GameBoard);
	}

	public void OpenPausePanel(){
		var panelPause = GameManager.instance.OpenPopup (Qualetro.PopupType.pause) as PanelPause;
		if (null == panelPause) {
			return;
		}
		panelPause.Set (OnClickStagesOfPopup, OnClickReplayOfPopup);
	}
		
	/// <summary>
	/// Previous is disabled only on the first stage of level index 0. Every other stage can step
	/// back, crossing into the previous level if needed.
	/// </summary>
	private void SetPrevStageButton(){
		bool isLocked = false;
		int startStageId = SingletonMB<TablePuzzle>.instance.GetStartStageId (GlobalData.CurLevel);
		if (startStageId == currStageID && Qualetro.Level.beginner == GlobalData.CurLevel) {
			isLocked = true;
		}
		btnStagePrev.isEnabled = !isLocked;
	}
	/// <summary>
	/// Within a level, the button follows the lock of stage currStageID + 1. On a level's last stage,
	/// it is disabled at the maximum level, and otherwise follows the lock of the next level's
	/// first stage.
	/// </summary>
	private void SetNextStageButton(){
		bool isLocked = false;
		int endStageId = SingletonMB<TablePuzzle>.instance.GetEndStageID (GlobalData.CurLevel);
		if (endStageId != currStageID) {
			isLocked = SingletonMB<TableStage>.instance.IsLocked (GlobalData.CurLevel, currStageID + 1);
		} else {
			if (IsMaxLevel (GlobalData.CurLevel)) {
				isLocked = true;
			} else {
				var nextLevel = GlobalData.CurLevel + 1;
				int nextStageId = SingletonMB<TablePuzzle>.instance.GetStartStageId (nextLevel);
				isLocked = SingletonMB<TableStage>.instance.IsLocked (nextLevel, nextStageId);
			}
		}
		btnStageNext.isEnabled = !isLocked;
	}

	private bool IsMaxLevel(Qualetro.Level _level){
		// The ultimate level and above counts as the last level.
		return Qualetro.Level.ultimate <= _level;
	}

	/// <summary>
	/// Builds the move as a deferred action: either the stage before, or the last stage of the
	/// previous level. When no moves were made and hint mode is off, it runs at once; otherwise it
	/// waits for the confirm popup. If that popup cannot open, the method returns before
	/// dispatching the click event.
	/// </summary>
	private void OnClick_StagePrev(){
		System.Action _stageMover = null;
		int startStageId = SingletonMB<TablePuzzle>.instance.GetStartStageId (GlobalData.CurLevel);
		if (startStageId != currStageID) {
			_stageMover = () => {
				currStageID--;
				SetNewStage ();
			};
		} else {
			if (Qualetro.Level.beginner != GlobalData.CurLevel) {
				_stageMover = () => {
					GlobalData.CurLevel--;
					currStageID = SingletonMB<TablePuzzle>.instance.GetEndStageID (GlobalData.CurLevel);
					SetNewStage ();
				};
			}
		}

		if (null != _stageMover) {
			bool hasMoves = 0 != totalMove;
			if (!hasMoves && !HintMode) {
				_stageMover.Invoke ();
			} else {
				var panel = GameManager.instance.OpenPopup (Qualetro.PopupType.stageMoveConfirm) as PanelStageMoveConfirm;
				if (null == panel) {
					return;
				}
				panel.Set (_stageMover.Invoke);
			}
		}

		EventBus.Dispatch<Qualetro.GameEventType> (Qualetro.GameEventType.ClickIngameButton, "PrevStage");
	}

	/// <summary>
	/// The lock check sits inside the action, so it is evaluated when the action runs; a locked
	/// target does nothing even after the player confirms. Confirmation is asked when moves were
	/// made, or in hint mode outside the first stage of the first level, where the hint is applied
	/// automatically.
	/// </summary>
	private void OnClick_StageNext(){
		System.Action _stageMover = null;
		int endStageId = SingletonMB<TablePuzzle>.instance.GetEndStageID (GlobalData.CurLevel);
		if (endStageId != currStageID) {
			_stageMover = () => {
				bool isLocked = SingletonMB<TableStage>.instance.IsLocked (GlobalData.CurLevel, currStageID + 1);
				if (isLocked) {
					return;
				}
				currStageID++;
				SetNewStage ();
			};
		} else {
			if (Qualetro.Level.ultimate != GlobalData.CurLevel) {
				_stageMover = () => {
					var level = GlobalData.CurLevel + 1;
					int newStage = SingletonMB<TablePuzzle>.instance.GetStartStageId (level);
					bool isLocked = SingletonMB<TableStage>.instance.IsLocked (level, newStage);
					if (isLocked) {
						return;
					}
					GlobalData.CurLevel = level;
					currStageID = newStage;
					SetNewStage ();
				};
			}
		}
		if (null != _stageMover) {
			bool nocost = IsFirstStageInFirstLevel ();
			bool hasMoves = 0 != totalMove;
			if (hasMoves || (!nocost && HintMode)) {
				var panel = GameManager.instance.OpenPopup (Qualetro.PopupType.stageMoveConfirm) as PanelStageMoveConfirm;
				if (null == panel) {
					return;
				}
				panel.Set (_stageMover.Invoke);
			} else {
				_stageMover.Invoke ();
			}
		}
		EventBus.Dispatch<Qualetro.GameEventType> (Qualetro.GameEventType.ClickIngameButton, "NextStage");
	}

	/// <summary>
	/// Stopping coroutines cancels a pending GetSolution before the same stage reloads, because
	/// currStageID is unchanged.
	/// </summary>
	private void Replay ()
	{
		StopAllCoroutines ();
		SetNewStage ();
	}

	private void InitDragFactor(){
		SetDragFactor (0.003f);
		EventDelegate.Set (btnDragFactorDown.onClick, delegate {
			if (0f < dragFactor) {
				SetDragFactor(-0.001f);
			}
		});
		EventDelegate.Set (btnDragFactorUp.onClick, delegate {
			SetDragFactor(+0.001f);
		});
	}
	/// <summary>
	/// Adds the value rather than assigning it, then shows three decimals.
	/// </summary>
	private void SetDragFactor(float _addValue){
		dragFactor += _addValue;
		lblDragFactor.text = string.Format ("{0: 0.000}", dragFactor);
	}

	// 블록판 설정
	public void SetPuzzle(Board _board)
	{
		GameManager.instance.ClearBlocks ();

		GlobalData.Theme = GameManager.instance.GetBlockTheme (GlobalData.CurLevel, GlobalData.CurStageID);
		gameObjs = new GameObject[_board._blocks.Length];
		for (int i = 0; i < _board._blocks.Length; i++)
		{
			GameObject blockObj;
			if (i == 0)
			{
				blockObj = GameManager.instance.GetPlayerBlock();
				SetTransformBlock(blockObj, _board._blocks[i]);
			}
			else
			{
				blockObj = GameManager.instance.GetBlock(_board._blocks[i].Orientation, _board._blocks[i].Length);
				SetTransformBlock(blockObj, _board._blocks[i]);
			}
			BlockMovement blockMovement = blockObj.GetComponent<BlockMovement>();
			blockMovement.Init(this);
			blockMovement.thisBlock = _board.Blocks[i];
			blockMovement.thisblockId = i;
			blockMovement.startPos = LeftTopPos;
			blockObj.name = i.ToString();
			blockObj.tag = "Game";

			gameObjs[i] = blockObj;
		}
		touchOrder = 0;
		levelClear = false;

		SetBestMoves ();
			
		lblLevel.text = GameManager.instance.GetLevelString (GlobalData.CurLevel);

		btnHint.Set();
		// The very first stage starts with the hint applied.
		if (IsFirstStageInFirstLevel ()) {
			btnHint.UseHint ();
		}

		SetStars ();

		SetNextStageButton ();
		SetPrevStageButton ();

		SetHintStageEnterAct ();

		EventBus.Dispatch<Qualetro.GameEventType>(Qualetro.GameEventType.CreatePuzzle);
	}

	private bool IsFirstStageInFirstLevel(){
		return (Qualetro.Level.beginner == GlobalData.CurLevel && 1 == GlobalData.CurStageID);
	}

	/// <summary>
	/// Shows as many stars as the stored record holds, so the stars list needs at least that many
	/// entries.
	/// </summary>
	private void SetStars(){
		for (int i = 0; i < stars.Count; i++) {
			stars [i].SetActive (false);
		}
		int starNum = SingletonMB<TableStage>.instance.GetStarNum (GlobalData.CurLevel, GlobalData.CurStageID);
		for (int i = 0; i < starNum; i++) {
			stars [i].SetActive (true);
		}
	}

	/// <summary>
	/// canReceiveReward is decided once per stage entry. It later gates HandleRewardStageClearAct
	/// and the all-clear popup in OpenClearPopup.
	/// </summary>
	private void SetHintStageEnterAct(){
		var hasReward = 0 < SingletonMB<TablePuzzle>.instance.GetRewardNum (GlobalData.CurLevel, GlobalData.CurStageID);
		var isNew = !SingletonMB<TableStage>.instance.IsCleared (GlobalData.CurLevel, GlobalData.CurStageID);
		canReceiveReward = hasReward && isNew;
		if (canReceiveReward) {
			GameManager.instance.OpenPopup (Qualetro.PopupType.rewardStageEnter);
		}
	}

	/// <summary>
	/// Rows grow downward and columns to the right. With LeftTop (-2, 2) and BoxSize 76, row 1,
	/// column 2 gives x = -2 + 2 * 0.76 = -0.48 and y = 2 - 0.76 = 1.24.
	/// </summary>
	public static Vector3 GetBlockPosition(Block _block)
	{
		return new Vector3(GameController.LeftTopPositon.x + _block.Column * (GameController.BoxSize / 100f), GameController.LeftTopPositon.y - _block.Row * (GameController.BoxSize / 100f), 0);
	}

	/// <summary>
	/// Three cells past the clear column, at y 0.
	/// </summary>
	public static Vector3 GetExitPosition()
	{
		return new Vector3(GameController.LeftTopPositon.x + ((Board.GetClearCol()+3) * (GameController.BoxSize / 100f)), 0, 0);
	}

	private void SetTransformBlock(GameObject _block, Block _blockInfo)
	{
		SpriteRenderer spriteRenderer = _block.GetComponent<SpriteRenderer>();

		if (_blockInfo.Orientation == Orientation.Horizontal)
		{
			_block.transform.localRotation = Quaternion.Euler(Vector3.zero);
		}
		else
		{
			// Vertical blocks are the horizontal sprite turned -90 degrees around z and flipped
			// around y.
			_block.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, -90));
		}

		_block.name = spriteRenderer.sprite.name;

		_block.transform.position = GetBlockPosition(_blockInfo);
	}

	/// <summary>
	/// When the current player block column already counts as cleared, the ghost goes to the exit
	/// position instead of its cell.
	/// </summary>
	private void SetTransformHintBlock(GameObject _block, Block _blockInfo){
		SetTransformBlock (_block, _blockInfo);
		if (IsCleared (GameBoard._blocks [0]._col)) {
			_block.transform.position = GetExitPosition();
		}
	}

	public IEnumerator GetSolution()
	{
		// Waiting one frame lets the solving indicator that OnUseHint switched on be drawn before
		// the BFS runs on the main thread.
		yield return null;
		sln =Puzzle.FindSolutionBFS(GameBoard);
		Solvingobj.SetActive(false);
		transObj.SetActive(false);
		SetHint();
		HintMode = true;
	}

	public void SetCurrMove()
	{
		TotalMove++;
		UserStorage.PushTimes++;
	}

	/// <summary>
	/// Advances the index into sln.Moves that SetHint reads next.
	/// </summary>
	public void UpdateHintMove(){
		hintMove++;
	}

	/// <summary>
	/// Tears down hint and undo state, then loads the stage that currStageID names and updates the
	/// stage label.
	/// </summary>
	public void SetNewStage()
	{

		ClearStage();

		GlobalData.CurStageID = currStageID;
		GameBoard = GetPuzzle(GlobalData.CurStageID);
		SetPuzzle(GameBoard);

		lblStage.text = SingletonMB<TablePuzzle>.instance.GetStageNumber (GlobalData.CurLevel, currStageID).ToString ();
	}

	private void ClearStage()
	{
		// Pulls HintArrow back under this controller from the block SetHintObjArrows parented it
		// to.
		HintArrow.transform.parent = transform;

		HintMode = false;

		HideArrow ();

		blockpositionList.Clear();

		// Resets the counter, which also disables Retry and Undo through the setter.
		TotalMove = 0;
	}
	private void HideArrow(){
		// Hides the arrow by moving it off-screen instead of deactivating it.
		HintArrow.transform.position = new Vector3(500, 500, 1);
	}
	// 되돌리기
	public void Undo()
	{
		if (isUndoing) {
			return;
		}

		if (blockpositionList.Count > 0)
		{
			isUndoing = true;

			blockdata lastMove = blockpositionList[blockpositionList.Count - 1];
			Debug.Log (string.Format ("Undo - row: {0}, col: {1}", lastMove.block._row, lastMove.block._col));

			float diffDist = Vector3.Distance (gameObjs [lastMove.index].transform.position, GetBlockPosition (lastMove.block));
			iTween.MoveTo (gameObjs [lastMove.index], iTween.Hash (
				"name", "UndoTween",
				"position", GetBlockPosition (lastMove.block),
				"time", diffDist/20f,
				"easetype", iTween.EaseType.linear,
				"oncompletetarget", gameObject,
				"oncomplete", "UndoDone"
			));

			GameBoard._blocks[lastMove.index] = lastMove.block;
			gameObjs[lastMove.index].GetComponent<BlockMovement>().thisBlock = lastMove.block;

			blockpositionList.RemoveAt(blockpositionList.Count - 1);

			// In hint mode the count jumps to the recorded solution step, the hint is redrawn, and
			// the hint button is paused. Otherwise the count drops by one but never below zero.
			if (HintMode) {
				TotalMove = lastMove.SolutionBoardNo;
				SetHint ();
				btnHint.SetPause ();
			} else if(0 < TotalMove) {
				TotalMove--;
			}
		}
	}

	private void UndoDone(){
		isUndoing = false;
	}

	public void LevelClear()
	{
		// The guard keeps the clear from being recorded twice. SetPuzzle resets it for the next
		// stage.
		if (levelClear) {
			return;
		}
		levelClear = true;

		print ("LEVEL CLEAR");
		transObj.SetActive (true);

		// Detaches the arrow from its block before the clear flow.
		HintArrow.transform.parent = transform;

		clearResult = CalcClearResult ();
		clearStarNum = ConvertClearResultToStarNum (clearResult);

		SingletonMB<TableStage>.instance.SetStageClear (GlobalData.CurLevel, GlobalData.CurStageID, clearStarNum, TotalMove);
		UserStorage.TotalPlayingGames++;
		UserStorage.ClearNum++;
		EventBus.Dispatch<Qualetro.GameEventType> (Qualetro.GameEventType.ClearLevel);

		GameManager.instance.HandleClearStage ();
	}

	private int ConvertClearResultToStarNum(Qualetro.GameClearResult _clearResult){
		// Star count is the enum's underlying value.
		return (int)_clearResult;
	}

	/// <summary>
	/// Counts up to bestMoves + 3, including counts below the minimum, are perfect. Otherwise a
	/// distance of 4 to 7 is great, and anything larger is good.
	/// </summary>
	private Qualetro.GameClearResult CalcClearResult(){
		if (TotalMove <= bestMoves + 3) {
			return Qualetro.GameClearResult.perfact;
		} else {
			var diff = Mathf.Abs(TotalMove - bestMoves);
			if (4 <= diff && diff <= 7) {
				return Qualetro.GameClearResult.great;
			} else {
				return Qualetro.GameClearResult.good;
			}
		}
	}

	/// <summary>
	/// On the level's last stage with a reward pending, the all-clear popup opens first, and the
	/// clear popup follows once it closes.
	/// </summary>
	public void OpenClearPopup(System.Action _onEnd){
		if (canReceiveReward && currStageID == EndStageID) {
			GameManager.instance.OpenPopup (Qualetro.PopupType.StageAllClear, () => {
				OpenStageClearPopup(clearResult, clearStarNum, _onEnd);
			});
		} else {
			OpenStageClearPopup(clearResult, clearStarNum, _onEnd);
		}
	}

	/// <summary>
	/// _onEnd runs at once when there is no reward, or when the reward popup closes. If that popup
	/// cannot open, it is not called.
	/// </summary>
	public void HandleRewardStageClearAct(System.Action _onEnd){
		if (!canReceiveReward) {
			_onEnd.Invoke ();
			return;
		}
		var rewardNum = SingletonMB<TablePuzzle>.instance.GetRewardNum (GlobalData.CurLevel, GlobalData.CurStageID);
		if (rewardNum == 0) {
			_onEnd.Invoke ();
			return;
		}

		var panel = GameManager.instance.OpenPopup (Qualetro.PopupType.hintStageReward, () => {
			_onEnd.Invoke ();
		}) as PanelHintStageReward;
		if (null == panel) {
			return;
		}
		panel.Set (rewardNum, PanelHintStageReward.Mode.Bonus);
	}

	private void OpenStageClearPopup(Qualetro.GameClearResult _clearResult, int _starNum, System.Action _onOpeningActEnd){
		var panel = GameManager.instance.OpenPopup (Qualetro.PopupType.clear) as PanelClear;
		if (null == panel) {
			return;
		}
		panel.Set (TotalMove, bestMoves, _starNum, _clearResult, _onOpeningActEnd,
			OnClickStagesOfPopup, OnClickNextOfPopup, OnClickReplayOfPopup);
	}

	private void OnClickStagesOfPopup()
	{
		transObj.SetActive(false);

		ClearStage();
		GameManager.instance.ChangeTo (Qualetro.SceneType.SelectStage);
	}
	private void OnClickNextOfPopup()
	{
		transObj.SetActive(false);

		GotoNextStage ();
	}
	private void OnClickReplayOfPopup()
	{
		transObj.SetActive(false);

		ClearStage();
		Replay();
	}

	/// <summary>
	/// Advances without checking locks. On the last stage of the final level, the same stage
	/// reloads; otherwise play moves to the next level's first stage.
	/// </summary>
	private void GotoNextStage(){
		transObj.SetActive (false);

		if (currStageID < EndStageID) {
			currStageID++;
			SetNewStage ();
		} else {
			if (SingletonMB<TableStage>.instance.IsFinalLevel (GlobalData.CurLevel)) {
				SetNewStage ();
			} else {
				GlobalData.CurLevel++;
				currStageID = SingletonMB<TablePuzzle>.instance.GetStartStageId (GlobalData.CurLevel);
				SetNewStage ();
			}
		}
	}


	/// <summary>
	/// Blocks in the solution step that are absent from the current board give the moved block's
	/// target state, and the reverse difference gives its current state. If the boards match, no
	/// arrow is placed.
	/// </summary>
	public void SetHint()
	{
		List<Block> tmpBlockList = ListUtil.Except<Block> (sln.Moves.ToArray () [hintMove]._blocks, GameBoard._blocks);
		if (tmpBlockList.Count > 0)
		{
			Block newBlock = tmpBlockList [0];
			Block oldBlock = ListUtil.Except<Block> (GameBoard._blocks, sln.Moves.ToArray () [hintMove]._blocks) [0];
			SetHintObjArrows (newBlock, oldBlock);
		}
	}


	public bool IsCleared()
	{
		// Player block column 5 or beyond counts as cleared.
		return GameBoard._blocks[0]._col > 4;
	}

	public bool IsCleared(int _playerCol)
	{
		return GameBoard.IsCleared (_playerCol);
	}

	/// <summary>
	/// Two reusable ghost objects, one for 2-cell blocks and one for 3-cell blocks.
	/// </summary>
	public class HintBlock
	{
		public GameObject hintObj_2;
		public GameObject hintObj_3;
		public HintBlock()
		{
			hintObj_2 = GameManager.instance.GetHintBlock_2();
			hintObj_3 = GameManager.instance.GetHintBlock_3();
		}
		public GameObject Get(int _length)
		{
			hintObj_2.SetActive(false);
			hintObj_3.SetActive(false);

			// Any length other than 2 gets the 3-cell ghost.
			GameObject hintObj = (_length == 2) ? hintObj_2 : hintObj_3;
			hintObj.SetActive(true);

			return hintObj;
		}
		public void HideAll()
		{
			hintObj_2.SetActive(false);
			hintObj_3.SetActive(false);
		}
	}

	/// <summary>
	/// Finds the block object by exact position equality with the old state's cell, so the block
	/// must be resting exactly on its computed position. It then flags only that block as the hint
	/// target and shows the ghost at the target cell.
	/// </summary>
	private void SetHintObjArrows(Block _newBlock, Block _oldBlock)
	{
		List<GameObject> candidates = ListUtil.Where<GameObject> (gameObjs, 
			g => g.transform.position == GetBlockPosition (_oldBlock)
		);
		if (candidates.Count > 0) {
			GameObject hintTarget = candidates [0];

			for (int i = 0; i < gameObjs.Length; i++) {
				gameObjs [i].GetComponent<BlockMovement> ().isthiscurrHintObj = false;
			}

			BlockMovement hintMovement = hintTarget.GetComponent<BlockMovement>();
			hintMovement.isthiscurrHintObj = true;



			SetTransformHintBlock (hintBlock.Get (_newBlock.Length), _newBlock);

			HintArrow.transform.position = hintMovement.GetBodyCenterPos();

			// Detached while rotating and scaling so that the local values act in world space. It
			// is then parented to the block so the arrow follows it.
			HintArrow.transform.parent = null;

			if (_newBlock.Orientation == Orientation.Horizontal) {
				// A larger target x means the arrow points right, and a smaller one means it turns
				// 180 degrees. For vertical blocks, a larger target y, which is higher on screen,
				// turns it 90 degrees.
				if (GetBlockPosition (_newBlock).x > GetBlockPosition (_oldBlock).x) {
					HintArrow.transform.localRotation = Quaternion.Euler (Vector3.zero);
				} else {
					HintArrow.transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 180));
				}
			} else {
				if (GetBlockPosition (_newBlock).y > GetBlockPosition (_oldBlock).y) {
					HintArrow.transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 90));
				} else {
					HintArrow.transform.localRotation = Quaternion.Euler (new Vector3 (0, 180, 270));
				}
			}
			HintArrow.transform.localScale = Vector3.one;
			HintArrow.transform.parent = hintTarget.transform;
		}
	}

	/// <summary>
	/// _stageID is within GlobalData.CurLevel.
	/// </summary>
	private Board GetPuzzle(int _stageID)
	{
		return SingletonMB<TablePuzzle>.instance.GetPuzzle (GlobalData.CurLevel, _stageID);
	}

	/// <summary>
	/// The label reads personal best over the puzzle's minimum, as in "12/10", or "-/10" when there
	/// is no record. bestMoves is the minimum that CalcClearResult rates against.
	/// </summary>
	private void SetBestMoves(){
		string strBestMoves = "-";
		int bestMoveFromData = SingletonMB<TableStage>.instance.GetBestMoves (GlobalData.CurLevel, GlobalData.CurStageID);
		if (0 < bestMoveFromData) {
			strBestMoves = bestMoveFromData.ToString ();
		}
		bestMoves = SingletonMB<TablePuzzle>.instance.GetMinMove (GlobalData.CurLevel, GlobalData.CurStageID);
		lblBestMoves.text = string.Format ("{0}/{1}", strBestMoves, bestMoves);
	}


	private void OnUseHint(){
		Solvingobj.SetActive(true);
		transObj.SetActive(true);

		// The first hint compares the board with index 1 of sln.Moves.
		hintMove = 1;
		StartCoroutine(GetSolution());
	}

	private void OnPauseHint(){
		HintMode = false;
		hintBlock.HideAll ();
		HideArrow ();
	}

	private void OnGameEvent(Qualetro.GameEventType _e){
		if (_e == Qualetro.GameEventType.BlockMoveStart) {
			GameManager.instance.OpenBlock ();
		} else if (_e == Qualetro.GameEventType.BlockMoveEnd) {
			GameManager.instance.CloseBlock ();
		} else if (_e == Qualetro.GameEventType.ChangeHintCount) {
			btnHint.UpdateHintCount ();
		} else if (_e == Qualetro.GameEventType.ApplicationResume) {
			// On resume, pause opens only when no popup is showing and the player block has not
			// reached the exit column.
			if (Qualetro.PopupType.none == GameManager.instance.GetTopPopupType () && !IsCleared()) {
				OpenPausePanel ();
			} 
		}
	}
}
