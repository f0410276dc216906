/*
 * A paged list: SetDataList makes one item from itemPrefab under this object for each data, in
 * order. UpdateAllItem redraws the pages from their data, Clear removes them, and
 * SortToShowPerfectly shows the page whose dataID is given.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScrollViewBase : MonoBehaviour
{
	[SerializeField]
	private ScrollViewItemBase itemPrefab = null;

	private List<ScrollViewItemBase> items = new List<ScrollViewItemBase>();
	private int curPage = 0;

	public void Init()
	{
		Clear();
	}

	public void SetDataList(List<ScrollViewItemBase.DataBase> _datas)
	{
		Clear();
		for (int i = 0; i < _datas.Count; i++)
		{
			ScrollViewItemBase item = Instantiate(itemPrefab, transform);
			item.gameObject.SetActive(true);
			item.SetData(_datas[i]);
			items.Add(item);
		}
		ShowPage(0);
	}

	public void UpdateAllItem()
	{
		for (int i = 0; i < items.Count; i++)
		{
			items[i].SetData(items[i].GetData());
		}
	}

	public void SortToShowPerfectly(int _dataID)
	{
		int index = items.FindIndex(item => item.GetData().dataID == _dataID);
		if (index >= 0)
		{
			ShowPage(index);
		}
	}

	public void ShowPage(int _page)
	{
		curPage = Mathf.Clamp(_page, 0, Mathf.Max(items.Count - 1, 0));
		for (int i = 0; i < items.Count; i++)
		{
			items[i].transform.localPosition = new Vector3((i - curPage) * 1000f, 0, 0);
		}
	}

	public void Clear()
	{
		for (int i = 0; i < items.Count; i++)
		{
			Destroy(items[i].gameObject);
		}
		items.Clear();
	}

	protected virtual void OnEnable()
	{
	}

	protected virtual void OnDisable()
	{
	}
}
