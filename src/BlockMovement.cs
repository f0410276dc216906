using System.Collections;
using System.Collections.Generic;
using Qualetro;
using Qualetro.EventBusSystem;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class BlockMovement : MonoBehaviour
{
    #region Inspector

    [SerializeField]
    List<BlockState> states;

    #endregion

    #region Public Fields

    [HideInInspector] public Block thisBlock;

    [HideInInspector] public Block previousBlock;

    [HideInInspector] public int thisblockId;

    public bool isthiscurrHintObj;
    #endregion

    #region Private Fields

    float Left;

    float Right;

    float Up;

    float Down;

    Vector3 touchPosOld = Vector3.zero;

    readonly float DRAG_STRENGTH = 20f;

    readonly float DRAG_STRENGTH_CLEAR = 17f;

    public Vector2 startPos;

    Coroutine coroutineDragBlock;

    GameController gameController;

    Renderer bodyRenderer;

    // 터치 시작
    GameObject touchTarget;

    // 드래그 시작
    GameObject dragTarget;

    bool touchStartInHintMode;

    bool touchUpInHintMode;

    #endregion

    #region Const 

    const string TOUCHUP_TWEEN = "TouchUpTween";

    #endregion
    enum StateType
    {
        init, // 초기화
        move, // 이동중
        released, // 이동종료
    }
    int touchOrder;

    #region Unity Methods

    public void Init(GameController _gameController)
    {
        gameController = _gameController;

        bodyRenderer = transform.Find("_").GetComponent<Renderer>();
        isthiscurrHintObj = false;
        touchStartInHintMode = false;
        touchUpInHintMode = false;
        touchTarget = null;
        dragTarget = null;

        ChangeState(StateType.init);
    }

    public Vector3 GetBodyCenterPos()
    {
        return bodyRenderer.bounds.center;
    }

    void OnEnable()
    {
        TouchChecker.instance.AddCallback_TouchStart(gameObject, On_TouchStart);
        TouchChecker.instance.AddCallback_TouchDown(gameObject, On_TouchDown);
        TouchChecker.instance.AddCallback_TouchUp(gameObject, On_TouchUp);
        TouchChecker.instance.AddCallback_DragStart(gameObject, On_DragStart);
        TouchChecker.instance.AddCallback_DragEnd(gameObject, On_DragEnd);
    }

    void OnDisable()
    {
        TouchChecker.instance.RemoveCallback_TouchStart(gameObject);
        TouchChecker.instance.RemoveCallback_TouchDown(gameObject);
        TouchChecker.instance.RemoveCallback_TouchUp(gameObject);
        TouchChecker.instance.RemoveCallback_DragStart(gameObject);
        TouchChecker.instance.RemoveCallback_DragEnd(gameObject);
    }

    #endregion

    #region Private Methods

    bool IsInRange(Vector3 _pos)
    {
        // 가로/세로 타입에 따라 보드에서 이동 가능한 범위 체크하여 리턴함
        if (thisBlock.Orientation == BlockOrientation.Orientation.Horizontal)
        {
            return Left <= _pos.x && _pos.x <= Right;
        }
        else
        {
            return Down <= _pos.y && _pos.y <= Up;
        }
    }

    void SavePrev(Block _block)
    {
        GameController.blockdata bp = new GameController.blockdata(thisblockId, touchOrder, _block, gameController.TotalMove);
        GameController.blockpositionList.Add(bp);
        GameController.blockpositionList.Sort((_a, _b) => { return _a.order - _b.order; });
        Debug.Log($"{thisblockId} SavePrev - col: {_block._col}, row: {_block._row}, current - col: {thisBlock._col}, row: {thisBlock._row}");
    }

    void OnEndTouchUpTween()
    {
        #region 클리어 

        var isCleared = gameController.IsCleared();

        if (!isCleared)
        {
            AudioController.Play("SFX_Move");
        }

        if (isCleared)
        {
            GameController.instance.LevelClear();
        }
        else if (GameController.HintMode)
        {// 힌트모드일때 
            touchStartInHintMode = false; // 터치시작시점에서의 힌트모드 재초기화
            touchUpInHintMode = false; // touch해제시점에서의 힌트모드 재초기화
            isthiscurrHintObj = false;
            GameController.instance.UpdateHintMove();
            Debug.Log($"*****OnEndTouchUpTween - UpdateHintMove: {thisblockId}*******");
            GameController.instance.SetHint();
        }
        #endregion
        ChangeState(StateType.released);
        StopTouch();
        EventBus.Dispatch(GameEventType.BlockMoveEnd);
    }

    bool IsPositionChanged()
    {
        return !previousBlock.Equals(thisBlock);
    }

    bool IsPlayer()
    {
        // 0은 플레이어의 idx는 '0'이다
        return GameController.GameBoard._blocks[0].Equals(thisBlock);
    }

    // _start 위치로부터 _target 위치하기 위해서 이동하는 칸수를 리턴함
    private int GetTargetRow(float _start, float _target)
    {
        var moveValue = Mathf.RoundToInt(Mathf.Abs(_start - Mathf.Clamp(_target, Down, Up)) / (GameController.BoxSize / 100f));
        return moveValue > 5 ? 5 : moveValue;
    }

    // _start 위치로부터 _target 위치하기 위해서 이동하는 칸수를 리턴함
    private int GetTargetCol(float _start, float _target)
    {
        var moveValue = Mathf.RoundToInt(Mathf.Abs(_start - Mathf.Clamp(_target, Left, Right)) / (GameController.BoxSize / 100f));
        return moveValue > 5 ? 5 : moveValue;
    }

    // 화면을 드래그하는 힘만큼 블럭을 이동시킴
    IEnumerator DragBlock(float _targetPos, BlockOrientation.Orientation _orientation, float _strength, System.Action _onEnd)
    {
        float _curPos = 0;

        if (_orientation == BlockOrientation.Orientation.Horizontal)
        {
            _curPos = transform.position.x;
        }
        else
        {
            _curPos = transform.position.y;
        }

        float _nextPos = 0f;

        while (true)
        {
            _nextPos = NGUIMath.SpringLerp(_curPos, _targetPos, _strength, Time.deltaTime);

            if (Mathf.Abs(_targetPos - _nextPos) < 0.01f)
            {
                _nextPos = _targetPos;
            }

            SetBlockPos(_orientation, _nextPos);

            float _deltaPos = _nextPos - _curPos;

            _curPos += _deltaPos;

            if (Mathf.Abs(_curPos - _targetPos) < 0.01f)
            {
                SetBlockPos(_orientation, _targetPos);
                break;
            }

            yield return null;
        }

        _onEnd();

        coroutineDragBlock = null;
    }

    void SetBlockPos(BlockOrientation.Orientation _orientation, float _targetValue)
    {
        var _pos = transform.position;

        if (_orientation == BlockOrientation.Orientation.Horizontal)
        {
            _pos.x = _targetValue;
        }
        else
        {
            _pos.y = _targetValue;
        }

        transform.position = _pos;
    }

    // 상태 변경
    void ChangeState(StateType _type)
    {
        if (states == null || states.Count == 0)
        {
            return;
        }

        for (int i = 0; i < states.Count; i++)
        {
            states[i].gameObject.SetActive(false);
        }

        states[(int)_type].gameObject.SetActive(true);
        states[(int)_type].Play();
    }

    // 터치 정지
    void StopTouch()
    {
        iTween.StopByName(gameObject, TOUCHUP_TWEEN);
        touchTarget = null;
        Debug.Log($"StopTouch - {thisblockId}");
    }

    // 드래그 정지
    void StopDrag()
    {
        if (coroutineDragBlock != null)
        {
            StopCoroutine(coroutineDragBlock);
            coroutineDragBlock = null;
        }

        dragTarget = null;
        Debug.Log($"StopDrag - {thisblockId}");
    }

    bool IsMoving()
    {
        return null != touchTarget || null != dragTarget;
    }

    // 새로운 보드값으로 갱신
    void UpdateGameBoard()
    {
        if (thisBlock.Orientation == BlockOrientation.Orientation.Horizontal)
        {
            var col = GetTargetCol(startPos.x, transform.position.x);
            thisBlock = GameController.GameBoard.AddNewValue(thisblockId, col);
        }
        else
        {
            var row = GetTargetRow(startPos.y, transform.position.y);
            thisBlock = GameController.GameBoard.AddNewValue(thisblockId, row);
        }

    }

    // 블록을 이동하기 위해 왼쪽과 오른쪽 빈 칸의 길이를 구함
    void SetRange()
    {
        var Left_tmp = GameController.GameBoard.CalculateMovement(thisblockId).Left;
        var Right_tmp = GameController.GameBoard.CalculateMovement(thisblockId).Right;
        var Up_tmp = GameController.GameBoard.CalculateMovement(thisblockId).Up;
        var Down_tmp = GameController.GameBoard.CalculateMovement(thisblockId).Down;


        var _pos = transform.position;
        var startPos = GameController.LeftTopPositon;

        if (thisBlock.Orientation == BlockOrientation.Orientation.Horizontal)
        {
            Up = _pos.y + Up_tmp * GameController.BoxSize / 100f;
            Down = _pos.y - Down_tmp * GameController.BoxSize / 100f;

            if (Left_tmp == 0)
            {
                Left = startPos.x + thisBlock.Column * GameController.BoxSize / 100f;
            }
            else
            {
                Left = _pos.x - Left_tmp * GameController.BoxSize / 100f;
            }
            if (Right_tmp == 0)
            {
                float _matPos = startPos.x + (thisBlock.Column + thisBlock.Length) * GameController.BoxSize / 100f;
                float _objPos = _pos.x + (thisBlock.Length) * GameController.BoxSize / 100f;
                Right = (_pos.x + Mathf.Max(_matPos - _objPos, 0));
                Debug.Log($"Right Offset:{Mathf.Max(_matPos - _objPos, 0)}");
            }
            else
            {
                Right = _pos.x + Right_tmp * GameController.BoxSize / 100f;
            }
        }
        else
        {
            Left = _pos.x - Left_tmp * GameController.BoxSize / 100f;
            Right = _pos.x + Right_tmp * GameController.BoxSize / 100f;

            if (Up_tmp == 0)
            {
                Up = startPos.y - thisBlock.Row * GameController.BoxSize / 100f;
            }
            else
            {
                Up = _pos.y + Up_tmp * GameController.BoxSize / 100f;
            }
            if (Down_tmp == 0)
            {
                float _matPos = startPos.y - (thisBlock.Row + thisBlock.Length) * GameController.BoxSize / 100f;
                float _objPos = _pos.y - (thisBlock.Length) * GameController.BoxSize / 100f;
                Down = (_pos.y - Mathf.Max(_objPos - _matPos, 0));
            }
            else
            {
                Down = _pos.y - Down_tmp * GameController.BoxSize / 100f;
            }
        }
    }

    // 터치시작이 true인지 판별하는 함수(null값이면 true)
    bool CheckNoTouchStart()
    {
        return null == touchTarget;
    }

    // 드래그가 진행중인지 판별하는 함수
    bool IsDragging()
    {
        return null != dragTarget;
    }
    
    void PlayClearSound()
    {
        GameManager.instance.PlaySound("SFX_Exit");
    }

    #endregion

    #region Callback

    // 터치 시작 - gameObject가 눌러지고 즉시 호출되는 Callback
    void On_TouchStart(Vector3 _touchPos)
    {
        // 힌트모드일때 현재 움직이는 블럭만 touch 입력 받기.
        if (GameController.HintMode && !isthiscurrHintObj)
        {  // 힌트모드인데 현재 움직이는 블럭이 아니면 끝냄
            return;
        }
        if (touchStartInHintMode) // 힌트 모드일경우 중복 입력 방지
        {
            return;
        }

        Debug.Log($"{thisblockId} - On_TouchStart, col: {thisBlock.Column}, row: {thisBlock.Row}, touch: {null != touchTarget}, drag: {null != dragTarget}");

        // 터치 시작시 이동중이라면 이동을 종료하고 보드 정보를 먼저 갱신
        if (IsMoving())
        {
            StopTouch();
            StopDrag();
            UpdateGameBoard();
        }
        else
        {
            previousBlock = thisBlock;
            touchOrder = gameController.touchOrder++;
        }

        // 블럭을 좌우로 이동시키기 위해서 이동할수 있는 여백의 범위값을 구함
        SetRange();

        ChangeState(StateType.move);

        touchTarget = gameObject;
        touchPosOld = _touchPos;
        if (GameController.HintMode)
        {   
            // 블럭이움직이면 움직임종료에서 touch를 받으면 Up을 체크하도록
            touchStartInHintMode = true;
        }
        EventBus.Dispatch(GameEventType.BlockMoveStart);
    }

    // 터치 중 - 클릭이 유지되고 있는 동안 호출되는 Callback
    // _touchPos 터치하고 있는 위치
    void On_TouchDown(Vector3 _touchPos)
    {
        // 터치 시작되지 않았다면 미실행
        if (CheckNoTouchStart())
        {
            return;
        }
        // 힌트모드일때 현재 움직이는 블럭만 이동 처리하기.
        if (GameController.HintMode && !isthiscurrHintObj)
        {  // 힌트모드인데 현재 움직이는 블럭이 아니면 끝냄
            return;
        }

        Vector3 tmpPos = Vector3.zero;

        if (thisBlock.Orientation == BlockOrientation.Orientation.Horizontal)
        {
            float _hPos = transform.position.x + (_touchPos.x - touchPosOld.x);
            tmpPos = new Vector3(_hPos, transform.position.y, transform.position.z);
        }
        else
        {
            float _vPos = transform.position.y + (_touchPos.y - touchPosOld.y);
            tmpPos = new Vector3(transform.position.x, _vPos, transform.position.z);
        }
        if (IsInRange(tmpPos))
        {
            transform.position = tmpPos;
        }

        touchPosOld = _touchPos;
    }

    // 터치 종료 - 터치가 종료됐을 때 호출되는 Callback
    // _touchPos 터치하고 있는 위치
    void On_TouchUp(Vector3 _touchPos)
    {
        // 터치 시작이 아직 되지 않았다면 미실행
        if (CheckNoTouchStart())
        {
            return;
        }

        // 드래그 중이라면 미실행
        if (IsDragging())
        {
            return;
        }

        if (GameController.HintMode)
        {// 힌트모드이지만, 현재 터치된 블럭이 타겟블럭이 아니면 끝냄
            if (!isthiscurrHintObj)
            {
                return;
            }
            if (!touchStartInHintMode || touchUpInHintMode)
            { // 두번 호출된 후의 실행 방지
                return;
            }
            touchUpInHintMode = true;
        }
        float _speed = 0.01f;

        if (thisBlock.Orientation == BlockOrientation.Orientation.Horizontal)
        {
            var col = GetTargetCol(startPos.x, transform.position.x);
            thisBlock = GameController.GameBoard.AddNewValue(thisblockId, col > 5 ? 5 : col);
            if (GameController.HintMode)
            {
                _speed = 0.05f; // 빠르게 미치기.
                int hintCol = GetTargetCol(startPos.x, GameController.hintBlock.Get(thisBlock.Length).transform.position.x);
                thisBlock = GameController.GameBoard.AddNewValue(thisblockId, hintCol);
            }
        }
        else
        {
            var row = GetTargetRow(startPos.y, transform.position.y);
            thisBlock = GameController.GameBoard.AddNewValue(thisblockId, row > 5 ? 5 : row);
            if (GameController.HintMode)
            {
                _speed = 0.05f; // 빠르게 미치기.
                int hintRow = GetTargetRow(startPos.y, GameController.hintBlock.Get(thisBlock.Length).transform.position.y);
                thisBlock = GameController.GameBoard.AddNewValue(thisblockId, hintRow);
            }
        }

        // 진짜 게임에서는 블럭이 움직일수 있는 마지막 위치로.
        // 힌트모드에서는 블럭이 움직일수 있는 마지막 위치로 가되 타겟의 힌트오브젝트 위치값으로 이동.
        var pos = GameController.GetBlockPosition(thisBlock);
        float _speedHalf = 0.1f;
        // 클리어 판정
        if (GameController.HintMode && IsPlayer() && gameController.IsCleared(thisBlock._col))
        {
            _speed = _speedHalf;
            pos = new Vector3(GameController.GetExitPosition().x, pos.y, pos.z);
            PlayClearSound();
        }
        // 블럭 위치가 변경됐다면 현재 블럭을 저장
        if (IsPositionChanged())
        {
            SavePrev(previousBlock);
            GameController.instance.SetCurrMove();
        }
        iTween.MoveTo(gameObject, iTween.Hash(
            "name", TOUCHUP_TWEEN,
            "position", pos,
            "time", _speed,
            "easetype", iTween.EaseType.linear,
            "oncomplete", "OnEndTouchUpTween"
        ));
    }

    // 드래그 시작
    void On_DragStart()
    {
        // 터치 시작되지 않았다면 미실행
        if (CheckNoTouchStart())
        {
            return;
        }
        if (GameController.HintMode)
        {//  힌트 모드일 떄 드래그로 이동하는 행동 방지
            return;
        }

        iTween.StopByName(gameObject, TOUCHUP_TWEEN);

        // 드래그 타켓 등록
        dragTarget = gameObject;
    }

    // 드래그 종료
    // _dragForce 드래그 힘
    void On_DragEnd(Vector2 _dragForce)
    {
        // 터치 시작되지 않았다면 미실행
        if (CheckNoTouchStart())
        {
            return;
        }
        if (GameController.HintMode)
        {//  힌트 모드일 떄 드래그로 이동하는 행동 방지
            return;
        }

        float _targetValue = 0;

        Vector2 force = _dragForce * GameController.instance.DragFactor;

        if (thisBlock.Orientation == BlockOrientation.Orientation.Horizontal)
        {
            var col = GetTargetCol(startPos.x, transform.position.x + force.x);
            thisBlock = GameController.GameBoard.AddNewValue(thisblockId, col > 5 ? 5 : col);
            _targetValue = GameController.GetBlockPosition(thisBlock).x;
        }
        else
        {
            var row = GetTargetRow(startPos.y, transform.position.y + force.y);
            thisBlock = GameController.GameBoard.AddNewValue(thisblockId, row > 5 ? 5 : row);
            _targetValue = GameController.GetBlockPosition(thisBlock).y;
        }

        float _strength = DRAG_STRENGTH;

        // 플레이어가 Exit에 도착했다면
        if (IsPlayer() && GameController.GameBoard.IsCleared(thisBlock._col))
        {
            // 임시 보드값은 초기화
            thisBlock = GameController.GameBoard.SetExitValue();
            _targetValue = GameController.GetExitPosition().x;
            _strength = DRAG_STRENGTH_CLEAR;
            PlayClearSound();
        }

        coroutineDragBlock = StartCoroutine(DragBlock(_targetValue, thisBlock.Orientation, _strength, () =>
        {
            ChangeState(StateType.released);

            // 블럭 위치가 변경됐다면 현재 블럭을 저장
            if (IsPositionChanged())
            {
                SavePrev(previousBlock);
                GameController.instance.SetCurrMove();
            }

            if (gameController.IsCleared())
            {
                GameController.instance.LevelClear();
            }
            else
            {
                AudioController.Play("SFX_Move");
            }

            StopTouch();
            StopDrag();
            EventBus.Dispatch(GameEventType.BlockMoveEnd);
        }));
    }
    #endregion
}
