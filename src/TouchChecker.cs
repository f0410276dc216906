/*
 * Routes EasyTouch events to callbacks registered per GameObject and tracks one touch target and
 * one drag target at a time. While a touch target is held, Update samples the pointer's
 * world-space velocity each frame into a queue that keeps the last five samples. The drag-end
 * callback receives the average of those samples as a flick force. Touch start and drag start pick
 * a target only if the picked object has a callback of that kind, and later touch or drag events
 * reach callbacks only for that same object. SetActive(false) makes every event handler return
 * early.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class TouchChecker : SingletonMB<TouchChecker> {
	/// <summary> 터치 타겟 </summary>
	private GameObject touchTarget = null;

	/// <summary> 드래그 타겟 </summary>
	private GameObject dragTarget = null;

	/// <summary> 터치했을때 callback</summary>
	private Dictionary<GameObject,Action<Vector3>>		onTouchStart 	= new Dictionary<GameObject, Action<Vector3>>();
	/// <summary> 터치유지 callback </summary>
	private Dictionary<GameObject,Action<Vector3>>		onTouchDown		= new Dictionary<GameObject, Action<Vector3>>();
	/// <summary> 터치뗐을 때  </summary>
	private Dictionary<GameObject,Action<Vector3>>		onTouchUp		= new Dictionary<GameObject, Action<Vector3>>();
	/// <summary> 드래그 시작 </summary>																							
	private Dictionary<GameObject,Action>				onDragStart 	= new Dictionary<GameObject, Action>();
	/// <summary> 드래그 마무리 </summary>																					
	private Dictionary<GameObject,Action<Vector2>>		onDragEnd		= new Dictionary<GameObject, Action<Vector2>>();
	
	/// <summary> 드래그 힘 queue </summary>
	private Queue<Vector2> dragForceQueue	= new Queue<Vector2>();
	
	/// <summary> 이전 터치 위치  </summary>
	private Vector3 touchPosOld = Vector3.zero;
	
	/// <summary> 켜진상태인지, 입력받는 상태인지 </summary>
	private bool turnOn = true;



	//////////////////////////////////////////////////////////////////////////
	//
	// Touch Callback 추가, 제거 
	public void AddCallback_TouchStart(GameObject _target,Action<Vector3> _callback) 
	{
		// A second registration for the same object is ignored, so the first callback stays until
		// it is removed.
		if(onTouchStart.ContainsKey(_target)) { return; }
		onTouchStart.Add(_target,_callback);
	}
	
	public void RemoveCallback_TouchStart(GameObject _target) 
	{
		if(!onTouchStart.ContainsKey(_target)) { return; }
		onTouchStart.Remove(_target);
	}
	
	public void AddCallback_TouchDown(GameObject _target,Action<Vector3> _callback) 
	{
		if(onTouchDown.ContainsKey(_target)) { return; }
		onTouchDown.Add(_target,_callback);
	}
	
	public void RemoveCallback_TouchDown(GameObject _target) 
	{
		if(!onTouchDown.ContainsKey(_target)) { return; }
		onTouchDown.Remove(_target);
	}
	
	public void AddCallback_TouchUp(GameObject _target,Action<Vector3> _callback) 
	{
		if(onTouchUp.ContainsKey(_target)) { return; }
		onTouchUp.Add(_target,_callback);
	}
	
	public void RemoveCallback_TouchUp(GameObject _target) 
	{
		if(!onTouchUp.ContainsKey(_target)) { return; }
		onTouchUp.Remove(_target);
	}
	
	
	
	//////////////////////////////////////////////////////////////////////////
	//
	// Drag Callback 추가, 제거 
	public void AddCallback_DragStart(GameObject _target,Action _callback) 
	{
		if(onDragStart.ContainsKey(_target)) { return; }
		onDragStart.Add(_target,_callback);
	}
	
	public void RemoveCallback_DragStart(GameObject _target) 
	{
		if(!onDragStart.ContainsKey(_target)) { return; }
		onDragStart.Remove(_target);
	}
	
	public void AddCallback_DragEnd(GameObject _target,Action<Vector2> _callback) 
	{
		if(onDragEnd.ContainsKey(_target)) { return; }
		onDragEnd.Add(_target,_callback);
	}
	
	public void RemoveCallback_DragEnd(GameObject _target) 
	{
		if(!onDragEnd.ContainsKey(_target)) { return; }
		onDragEnd.Remove(_target);
	}



	/// <summary>
	/// 인풋 받을지 여부
	/// </summary>
	/// <param name="_enabled"></param>
	public void SetActive(bool _enabled)
	{
		this.turnOn = _enabled ;
	}



	
	//////////////////////////////////////////////////////////////////////////
	//
	// 초기 설정

	void Awake() 
	{ 
		// Limits input to a single touch, matching the single touch target and the mouse-position
		// reads below.
		Input.multiTouchEnabled = false;
	}
	
	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable means a disabled checker receives no events.
	/// </summary>
	void OnEnable(){
		// 터치
		EasyTouch.On_TouchStart += OnTouchStart;
		EasyTouch.On_TouchDown += OnTouchDown;
		EasyTouch.On_TouchUp +=On_TouchUp;
		
		// 드래그
		EasyTouch.On_DragStart +=On_DragStart;
		EasyTouch.On_DragEnd +=On_DragEnd;
		
	}
	void OnDisable(){
		// 터치
		EasyTouch.On_TouchStart -= OnTouchStart;
		EasyTouch.On_TouchDown -= OnTouchDown;
		EasyTouch.On_TouchUp -= On_TouchUp;
		EasyTouch.On_DragStart -= On_DragStart;
		
		// 드래그 
		EasyTouch.On_DragEnd  -= On_DragEnd;
	}
	
	void Update ()
	{
		// 터치중일 때
		if( null != touchTarget )
		{
			Vector3 touchPos = GetTouchPos() ;
			// Gives velocity in world units per second: moving 0.1 units over a 0.02 s frame gives
			// 5.
			Vector2 deltaPos = new Vector2( touchPos.x - touchPosOld.x , touchPos.y - touchPosOld.y ) / Time.deltaTime ;
			
			// Keeps at most five samples and drops the oldest, so the force reflects only the last
			// few frames of movement.
			if( dragForceQueue.Count >= 5 )
			{
				dragForceQueue.Dequeue();
			}
			dragForceQueue.Enqueue( deltaPos );
			
			touchPosOld = touchPos;
		}
	}
	
	private Vector3 GetTouchPos()
	{
		// Input.mousePosition is used as the pointer position and converted to world space with z
		// set to 0.
		return Camera.main.ScreenToWorldPoint( new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0) );
	}
	
	private Vector2 GetDragForce()
	{
		// Example: samples (2,0), (4,0) and (6,0) average to (4,0).
		Vector2[] forces = dragForceQueue.ToArray();

		// 내부 변수 t 에대한 합 계산
		Vector2 sum = Vector2.zero;
		for(int i=0; i<forces.Length; ++i)
		{
			sum += forces[i] ;
		}

		// 평균 구하기
		Vector2 res = sum / forces.Length ;
		return res;
	}



	//////////////////////////////////////////////////////////////////////////
	//
	// Touch Event
	
	private bool IsTurnOff()
	{
		return !this.turnOn;
	}


	private void OnTouchStart( Gesture g )	 {
		// 켜져있지 않다면 면 다음으로
		if( this.IsTurnOff() ) { return ;  }
		
		// 이미 타겟이 있을 시 다음으로
		if( null != touchTarget ) { return; }  
		
		// 콜백에 등록된 오브젝트 체크
		if( null == g.pickObject || !onTouchStart.ContainsKey(g.pickObject) ) 
		{ return; } 
		
		// The start position seeds touchPosOld, so the first Update sample measures movement from
		// the point of touch.
		touchTarget = g.pickObject;
		touchPosOld = GetTouchPos();
		onTouchStart[touchTarget].Invoke(touchPosOld);
	}
	
	private void OnTouchDown( Gesture g)
	{
		// 켜져있지 않다면 다음으로
		if( this.IsTurnOff() ) { return ;  }
		
		
		// 터치 타겟이 없다면
		if( null == touchTarget || touchTarget != g.pickObject ) 
		{ return; } 
		
		// Only the object chosen at touch start reaches here; the dictionary is indexed directly,
		// so that object must also have a touch-down callback, and likewise a touch-up callback.
		onTouchDown[touchTarget].Invoke(GetTouchPos());
	}
	
	/// <summary>
	/// Releasing the target stops velocity sampling and clears the queue, so the next touch starts
	/// with no samples.
	/// </summary>
	private void On_TouchUp( Gesture g)
	{
		// 켜져있지 않다면 다음으로
		if( this.IsTurnOff() ) { return ;  }
		
		
		// 타겟이 없다면 다음으로
		if( null == touchTarget || touchTarget != g.pickObject ) 
		{ return; } 
		
		// 콜백 실행
		onTouchUp[touchTarget].Invoke(GetTouchPos());
		
		// 타겟 설정
		touchTarget = null;
		
		// Drag force 정보 초기화
		dragForceQueue.Clear();
	}




	//////////////////////////////////////////////////////////////////////////
	//
	// Drag Event
	
	private void On_DragStart(Gesture g)
	{
		// 켜져있지 않다면 다음으로
		if( this.IsTurnOff() ) { return ;  }
		
		// 드래그 타겟이 있을시 다음으로
		if( null != dragTarget ) { return; }

		// 타게이 없을시 다음으로
		if( null == g.pickObject || !onDragStart.ContainsKey(g.pickObject) ) 
		{ return; } 
		
		// The drag target is tracked apart from the touch target, though both are usually the same
		// picked object.
		dragTarget = g.pickObject;
		onDragStart[dragTarget].Invoke();
	}

	/// <summary>
	/// The force passed on is the average of samples taken while the touch target was held; the
	/// queue is cleared here and on touch up.
	/// </summary>
	private void On_DragEnd(Gesture g)
	{
		// 켜져있지 않다면 다음으로
		if( this.IsTurnOff() ) { return ;  }
		
		// 드래그 타겟이 없을시 다음으로
		if( null == dragTarget || dragTarget != g.pickObject ) 
		{ return; } 
		
		// Drag End 에 등록돤 함수 호출
		onDragEnd[dragTarget].Invoke( GetDragForce() );
		
		// 드래그 타겟 초기화
		dragTarget = null;
		
		// Drag force 정보 초기화
		dragForceQueue.Clear();
	}
	
}
