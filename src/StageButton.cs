/*
 * A stage-select button. Set(id) reads the clear, lock, star and reward state for that stage of
 * GlobalData.CurLevel from the TableStage and TablePuzzle singletons and updates the label, stars,
 * overlays and pulse tween. Awake binds the click to OnClick_Button, which starts the game for the
 * stored id unless the lock overlay is showing.
 */
using System.Collections.Generic;
using UnityEngine;

public class StageButton : MonoBehaviour
{
	[SerializeField] private UILabel			lblStage			= null;
	[SerializeField] private UIButton			btnSelect			= null;
	[SerializeField] private GameObject			lockObj				= null;
	[SerializeField] private List<GameObject>	stars				= null;
	[SerializeField] private GameObject			clearObj			= null;
	[SerializeField] private GameObject			rewardMark			= null;
	[SerializeField] private TweenScale			tweenForRecentStage	= null;
	
	bool					isClear				= false;
	bool					isLock				= false;
	int						id					= -1;	
	
	public void Set( int _id )
	{
		this.id = _id;
		
		// isClear and isLock must be read before the Set* calls below, because they all depend on
		// these flags.
		this.isClear = SingletonMB< TableStage >.instance.IsCleared( GlobalData.CurLevel, this.id );
		
		this.isLock = SingletonMB< TableStage >.instance.IsLocked( GlobalData.CurLevel, this.id );
		
		this.lblStage.text = SingletonMB< TablePuzzle >.instance.GetStageNumber( GlobalData.CurLevel, this.id ).ToString();
		
		this.SetStars();
		
		this.SetLockInfo();

		this.SetStageMark();
		
		this.SetRecentStageMark();
		
	}
	
	void Awake()
	{
		EventDelegate.Set( this.btnSelect.onClick, new EventDelegate.Callback( OnClick_Button ) );
	}

	private void SetLockInfo()
	{
		this.lockObj.SetActive( this.isLock );	
	}
	
	private void SetStageMark()
	{	
		clearObj.SetActive( this.isClear );
		
		int reward = SingletonMB< TablePuzzle >.instance.GetRewardNum( GlobalData.CurLevel, this.id );
		
		// The reward mark appears only on stages that are not yet cleared and have a positive
		// reward count.
		bool rewardFlag = !this.isClear && reward > 0;
		
		this.rewardMark.SetActive( rewardFlag );
	}
	
	
	private void SetRecentStageMark()
	{
		// An unlocked, uncleared stage counts as the current one and pulses; every other stage is
		// reset to scale 1 with the tween disabled.
		if( ( !this.isLock && !this.isClear ) )
		{
			this.tweenForRecentStage.PlayForward();
		}
		else
		{
			tweenForRecentStage.transform.localScale = Vector3.one;
			tweenForRecentStage.enabled = false;
		}
	}
	
	private void SetStars()
	{
		// Buttons are reused, so stars left on from an earlier Set must be hidden first.
		for( int i = 0 ; i < this.stars.Count ; i++ )
		{
			this.stars[ i ].SetActive( false );
		}
		
		int stars = SingletonMB< TableStage >.instance.GetStarNum( GlobalData.CurLevel, this.id );
		
		// A star count larger than stars.Count throws ArgumentOutOfRangeException.
		for( int i = 0 ; i < stars ; i++ )
		{
			this.stars[ i ].SetActive( true );
		}
	}
	
	private void OnClick_Button()
	{
		// Relies on the overlay state that SetLockInfo set from isLock.
		if( this.lockObj.activeSelf )
		{
			return;	
		}
		
		GameManager.instance.ChangeToGame( this.id );	
	}
}
