/*
 * Manages a fixed set of popups whose list index is the numeric value of their PopupType. It keeps
 * the currently open types in opening order and assigns draw depths from that order. Transition
 * and loading are pinned above all others. A full-screen block object is turned on while a popup
 * animates in or out; the popup's own callbacks turn it off, so input is ignored during those
 * animations. IsBlocked and IsPopupOpening let other code decide whether to accept input or open
 * another popup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PopupControl : MonoBehaviour
{
	/// <summary>

	/// 描画順

	/// </summary>

	private readonly int DEPTH_BASE       = 10;
	/// <summary>
	/// Stacked popups take 10, 20, 30 and so on by position. Transition at 1000 and loading at 1100
	/// stay above them, with loading over transition. The gap between stacked popups leaves room
	/// for up to 10 panels each.
	/// </summary>
	private readonly int DEPTH_TRANSITION = 1000;
	private readonly int DEPTH_LOADING    = 1100;

	/// <summary>

	/// 変数

	/// </summary>

	[SerializeField]
	private List< PopupBase > popups;
	[SerializeField]
	private GameObject block;
	
	private List< Qualetro.PopupType > _openPopups = new List<Qualetro.PopupType>();

	/// <summary>

	/// 初期化

	/// </summary>

	public void Init()
	{
		for ( int i = 0; i < this.popups.Count; i++ ) {
			// The list index becomes the popup's type, so the Inspector order must match the
			// PopupType enum.
			this.popups[ i ].Init( ( Qualetro.PopupType )i );
			this.popups[ i ].gameObject.SetActive( false );
		}
	}
	/// <summary>

	/// ポップアップを開く

	/// </summary>

	public PopupBase Open( Qualetro.PopupType _type , Action _onClose )
	{
		// すでにアクティヴなポップアップを開くのはNG
		if ( this._openPopups.Contains( _type ) ) {
			// Callers such as SceneChanger treat null as "already open" and abandon their request.
			return null;
		}

		this.OpenBlock();
		// The block stays on until the opening animation ends. On close, it is cleared before the
		// caller's callback runs.
		this.popups[ ( int )_type ].Open(()=> this.CloseBlock() , ()=> {
			this.CloseBlock();
			_onClose();
		});
		this._openPopups.Add( _type );
		this.SetPopupDepth();
		
		return this.popups[ ( int )_type ];
	}

	/// <summary>

	/// ポップアップを閉じる

	/// </summary>	

	public void Close( Qualetro.PopupType _type , bool _tween )
	{
		// 持っていないポップアップを閉じるのはNG
		if ( ! this._openPopups.Contains( _type ) ) {
			return;
		}

		// The type leaves the open list at once, before any closing animation ends, so it can be
		// opened again at that point. The remaining popups keep the depths they already have.
		this.OpenBlock();
		var index = this._openPopups.FindIndex( ( Qualetro.PopupType e ) => e == _type );
		this._openPopups.RemoveAt( index );
		this.popups[ ( int )_type ].Close( _tween );
	}
	
	/// <summary>

	/// ブロックを入れる

	/// </summary>	

	public void OpenBlock()
	{
		this.block.SetActive( true );
	}
	
	/// <summary>

	/// ブロックを解除

	/// </summary>	

	public void CloseBlock()
	{
		this.block.SetActive( false );
	}

	/// <summary>

	/// ローディングを開く

	/// </summary>
	
	public void OpenLoading()
	{
		this.Open( Qualetro.PopupType.loading , ()=>{} );
	}

	/// <summary>

	/// ローディングを閉じる

	/// </summary>

	public void CloseLoading()
	{
		this.Close( Qualetro.PopupType.loading , false );
	}
	
	/// <summary>

	/// 一番上にあるポップアップのタイプを返す

	/// </summary>
	
	public Qualetro.PopupType GetTopPopupType()
	{
		var topPopupType = Qualetro.PopupType.none;
		
		if ( this._openPopups.Count != 0 ) {
			topPopupType = this._openPopups[ this._openPopups.Count - 1 ];
		}
		
		return topPopupType;
	}

	/// <summary>

	/// 開いているポップアップを返す

	/// </summary>	
	
	public PopupBase GetOpeningPopup( Qualetro.PopupType _type )
	{
		// 開いてない場合はnull
		if ( ! this._openPopups.Contains( _type ) ) {
			return null;
		}
		
		return this.popups[ ( int )_type ];
	}

	/// <summary>
	/// ブロック中かどうかを返す
	/// </summary>

	public bool IsBlocked()
	{
		// ブロックのon/offチェック
		if ( this.block.activeSelf ) {
			// Any visible popup other than loading or transition leaves input unblocked here
			// unless the block object is active.
			return true;
		}
		
		// ポップアップのチェック
		if ( 0 == this._openPopups.Count ) {
			return false;
		}
			
		// 遷移かローディングチェック
		return this._openPopups.Contains( Qualetro.PopupType.loading ) || this._openPopups.Contains(  Qualetro.PopupType.transition );
	}
	
	/// <summary>
	/// ほかのポップアップが表示されてるかどうかをチェックする
	/// </summary>

	public bool IsPopupOpening() {
		return !( 0 == this._openPopups.Count );
	}
	
	/// <summary>
	/// 描画順を変える
	/// </summary>
	
	private void SetPopupDepth()
	{
		for ( int i = 0; i < this._openPopups.Count; i++ ) {
			var popupType = this._openPopups[ i ];
			var depth = 0;

			// 遷移とローディングのdepthは固定
			if ( popupType == Qualetro.PopupType.transition ) {
				depth = this.DEPTH_TRANSITION;
			}
			else if ( popupType == Qualetro.PopupType.loading ) {
				depth = this.DEPTH_LOADING;
			}
			else {
				// For example, with [A, B, loading] open, A gets 10, B gets 20 and loading gets
				// 1100.
				depth = this.DEPTH_BASE * ( i + 1 );
			}
						
			this.popups[ ( int )popupType ].SetDepth( depth );
		}
	}
}
