/*
 * Base for every popup. Init collects the popup's UIPanels sorted by depth and the UITweeners on
 * its root and direct children. Open plays those tweeners forward, and Close plays them in reverse
 * or resets them. The tweener with the longest duration decides when either animation is over, and
 * its onFinished is re-pointed at each step to the opening or closing callback. SetDepth moves all
 * panels as one block so the popup can be stacked by a controller while its internal panel order
 * is kept.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public abstract class PopupBase : MonoBehaviour
{
	/// <summary>

	/// 変数

	/// </summary>

	protected Qualetro.PopupType _popupType = Qualetro.PopupType.none;
	private List<UITweener> _openingTweeners = new List<UITweener>();
	private Action _onFinishOpening = ()=>{};
	private Action _onClose = ()=>{};
	private List<UIPanel> _panels = new List<UIPanel>();
	/// <summary>
	/// Only assigned when at least one tweener exists; Open and Close read it only in that case.
	/// </summary>
	private UITweener _maxDurationTweener;

	/// <summary>

	/// 初期化

	/// </summary>

	public virtual void Init( Qualetro.PopupType _popupType )
	{
		this._popupType = _popupType;
		
		this.InitPanels();
		this.InitOpeningTweeners();
	}

	/// <summary>

	/// ポップアップ開く

	/// </summary>

	public virtual void Open( Action _onFinishOpening , Action _onClose )
	{
		this._onFinishOpening = _onFinishOpening;
		this._onClose         = _onClose;
		this.gameObject.SetActive( true );

		// アニメーションがある場合
		if ( 0 < this._openingTweeners.Count ) {
			// EventDelegate.Set replaces any earlier handler, so the close handler left from a
			// previous Close cannot fire at the end of this opening.
			EventDelegate.Set( this._maxDurationTweener.onFinished , () => this.OnFinishOpening() );
			for ( int i = 0; i < this._openingTweeners.Count; i++ ) {
				this._openingTweeners[ i ].PlayForward();
			}
		}
		// ない場合
		else {
			this.OnFinishOpening();
		}
	}
	/// <summary>

	/// ポップアップ閉じる

	/// </summary>

	public virtual void Close( bool _tween )
	{
		// アニメーションをさせる場合
		if ( _tween ) {
			// アニメーションがある場合
			if ( 0 < this._openingTweeners.Count ) {
				// Replacing the handler here keeps the opening callback from running again when
				// the reversed animation ends. The popup is deactivated and _onClose is called
				// only after the longest tweener has finished.
				EventDelegate.Set( this._maxDurationTweener.onFinished , () => {
					this.gameObject.SetActive( false );
					this._onClose();
				} );
				for ( int i = 0; i < this._openingTweeners.Count; i++ ) {
					this._openingTweeners[ i ].PlayReverse();
				}
			}
			// ない場合
			else {
				this.gameObject.SetActive( false );
				this._onClose();
			}
		}
		// しない場合
		else {
			// アニメーションのリセット
			if ( 0 < this._openingTweeners.Count ) {
				for ( int i = 0; i < this._openingTweeners.Count; i++ ) {
					// Rewinding the tweeners here makes the next Open play the animation from its
					// start.
					this._openingTweeners[ i ].ResetToBeginning();
				}
			}
			this.gameObject.SetActive( false );
			this._onClose();
		}
	}
	
	/// <summary>

	/// 描画順変更

	/// </summary>

	public void SetDepth( int _depth )
	{
		for ( int i = 0; i < this._panels.Count; i++ ) {
			// Panels get consecutive depths in their original relative order; for example, a base
			// of 20 with three panels gives 20, 21 and 22.
			this._panels[ i ].depth = _depth + i;
		}
	}
	
	/// <summary>

	/// Init処理

	/// </summary>

	protected virtual void OnEnable() {}
	
	/// <summary>

	/// Unit処理

	/// </summary>

	protected virtual void OnDisable() {}
	
	/// <summary>

	/// 開き終わったら

	/// </summary>

	protected virtual void OnFinishOpening()
	{
		this._onFinishOpening();
	}

	/// <summary>

	/// パネルの初期化

	/// </summary>

	protected void InitPanels()
	{
		this._panels = new List<UIPanel>( this.gameObject.GetComponentsInChildren<UIPanel>( true ) );
		// Sorting by the authored depth lets SetDepth keep each popup's internal layering while it
		// moves the whole popup.
		this._panels.Sort( ( _a , _b ) => _a.depth - _b.depth ); // depthでソート
	}

	/// <summary>

	/// 開くアニメーターリストを創る

	/// </summary>

	private void InitOpeningTweeners()
	{
		var transform = this.transform;
		
		// 自身が持っているUITweener
		var ownTweener = transform.GetComponents< UITweener >();
		if ( null != ownTweener ) {
			this._openingTweeners.AddRange( ownTweener );
		}
		
		// 子が持っているUITweener
		var childCount = transform.childCount;
		// Only the root and its direct children are searched; tweeners deeper in the hierarchy are
		// not driven by Open or Close.
		for ( int i = 0; i < childCount; i++ ) {
			var child        = transform.GetChild( i );
			var childTweener = child.GetComponents< UITweener >();
			if ( null != childTweener ) {
				this._openingTweeners.AddRange( childTweener );
			}
		}
		
		// 一つもなかったらreturn
		if ( this._openingTweeners.Count == 0 ) {
			return;
		}

		// 最長アニメーターを入れる
		this._maxDurationTweener = this._openingTweeners[ 0 ];
		// The comparison is strict, so when several tweeners share the longest duration the first
		// one found is used.
		for ( int i = 0; i < this._openingTweeners.Count; i++ ) {
			if ( this._maxDurationTweener.duration < this._openingTweeners[ i ].duration ) {
				this._maxDurationTweener = this._openingTweeners[ i ];
			}
		}
	}
}
