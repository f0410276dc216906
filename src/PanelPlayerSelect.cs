/*
 * Character selection. The scroll view is built once in Init, filled with data on each Open and
 * cleared after Close, and a label shows how many characters the user owns.
 */
using UnityEngine;

public class PanelPlayerSelect : PopupBase
{
    //-- Editor Property
    [SerializeField]
    private PlayerScrollView playerScrollView = null;
    [SerializeField]
    private UIButton btnClose = null;
    [SerializeField]
    private UILabel lblNum = null;
    
    //-- PopupPanel Life Cycle
    public override void Init(Qualetro.PopupType _popupType)
    {
        base.Init(_popupType);

        playerScrollView.Init();
        EventDelegate.Set(btnClose.onClick, OnClick_Close);
    }

    //-- PopupPanel Life Cycle
    public override void Open(System.Action _onFinishOpening, System.Action _onClose)
    {
        base.Open(_onFinishOpening, _onClose);

        playerScrollView.SetDatas();
        SetPlayerNum();
    }

    public override void Close(bool _tween)
    {
        base.Close(_tween);
        // Cleared after the base close, so the next Open starts from fresh data.
        playerScrollView.Clear();
    }


    //-- Property
    private void SetPlayerNum()
    {
        int myPlayerNum = UserStorage.MyPlayers.Length;
        // The total is one less than the number of IDs in the select order; e.g. 8 IDs with 3
        // owned show "3 / 7".
        int totalPlayerNum = GameManager.instance.GetPlayerIdListForSelectOrder().Count -1;

        string numString = string.Format("{0} / {1}", myPlayerNum, totalPlayerNum);
        lblNum.text = numString;
    }

    //-- Button ButtonAction
	private void OnClick_Close()
	{
        GameManager.instance.ClosePopupWithoutTween(Qualetro.PopupType.playerSelect);
	}
}
