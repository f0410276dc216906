/*
 * Paged player picker that splits the ordered player IDs into pages of three. Selection reports
 * back from the buttons through OnSelectItem. The choice lives in curPlayerID, starting from
 * UserStorage.CurPlayer on enable, and is written to storage on disable only if it changed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Qualetro;

public class PlayerScrollView : ScrollViewBase
{
    private PlayerSelectButton curSelectedItem;
    private int curPlayerID;

    private readonly int PLAYER_COUNT_PER_VIEW = 3;

    public void SetDatas()
    {
        List<ScrollViewItemBase.DataBase> datas = GetDatas();
        SetDataList(datas);
        // datas[0] requires at least one player ID; with none this throws.
        SortToShowPerfectly(datas[0].dataID);
    }

    public int GetCurPlayerID()
    {
        return curPlayerID;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        curPlayerID = UserStorage.CurPlayer;
        curSelectedItem = null;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        if (curPlayerID != UserStorage.CurPlayer)
        {
            UserStorage.CurPlayer = curPlayerID;
        }
    }

    #region Private Functions

    private List<ScrollViewItemBase.DataBase> GetDatas()
    {
        List<ScrollViewItemBase.DataBase> result = new List<ScrollViewItemBase.DataBase>();
        PlayerScrollViewItem.Data data = null;
        List<int> orderedPlayer = GameManager.instance.GetPlayerIdListForSelectOrder();

        // With 7 players, the pages start at 0, 3 and 6 and hold 3, 3 and 1 IDs. Each page's
        // dataID is its starting index.
        for (int i = 0; i < orderedPlayer.Count; i += PLAYER_COUNT_PER_VIEW)
        {
            data = new PlayerScrollViewItem.Data(i);
            data.scrollView = this;
            data.onSelect = OnSelectItem;
            for (int j = i, end = i + PLAYER_COUNT_PER_VIEW; j < end; j++)
            {
                if (orderedPlayer.Count <= j)
                {
                    break;
                }
                data.playerIdList.Add(orderedPlayer[j]);
            }
            result.Add(data);
        }
        return result;
    }

    private bool CheckOpenFirst()
    {
        return null == curSelectedItem;
    }

    /// <summary>
    /// Buttons call this when clicked and also when they become marked, including during page
    /// setup. That is how the first call records the slot holding the current ID. Marking the new
    /// item below re-enters here with the same ID, and the equality check ends that loop. Marking
    /// the old item only clears its mark.
    /// </summary>
    private void OnSelectItem(PlayerSelectButton _item)
    {
        if (CheckOpenFirst())
        {
            curSelectedItem = _item;
        }

        int playerID = _item.GetPlayerID();
        if (playerID == curPlayerID)
        {
            return;
        }

        curPlayerID = playerID;

        if (null != curSelectedItem)
        {
            curSelectedItem.SetSelectMark(curPlayerID);
        }

        curSelectedItem = _item;
        curSelectedItem.SetSelectMark(curPlayerID);
    }

    #endregion
}
