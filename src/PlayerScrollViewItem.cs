/*
 * One page of the player picker. SetData hides every button, then shows and fills one per ID on
 * the page. It passes the scroll view's current ID so the chosen player gets marked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Qualetro;

public class PlayerScrollViewItem : ScrollViewItemBase
{
    [SerializeField] private List<PlayerSelectButton> playerSelectButtons;

    private PlayerScrollViewItem.Data realData;

    public override void SetData(DataBase _data)
    {
        base.SetData(_data);
        // The data must be a PlayerScrollViewItem.Data, or realData is null. The page also needs
        // at least as many buttons as IDs.
        realData = _data as PlayerScrollViewItem.Data;

        for (int i = 0; i < playerSelectButtons.Count; i++)
        {
            playerSelectButtons[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < realData.playerIdList.Count; i++)
        {
            playerSelectButtons[i].gameObject.SetActive(true);
            playerSelectButtons[i].Set(realData.playerIdList[i], realData.scrollView.GetCurPlayerID(), realData.onSelect);
        }
    }

    public class Data : DataBase
    {
        public PlayerScrollView scrollView;

        public List<int> playerIdList = new List<int>();
        public Action<PlayerSelectButton> onSelect = (PlayerSelectButton PlayerSelectButton) => { };

        public Data(int _dataID) : base(_dataID) { }
    }
}
