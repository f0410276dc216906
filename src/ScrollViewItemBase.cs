/*
 * One page of a ScrollViewBase. SetData keeps the data the page shows; subclasses draw it.
 */
using UnityEngine;

public class ScrollViewItemBase : MonoBehaviour
{
	public class DataBase
	{
		public int dataID;

		public DataBase(int _dataID)
		{
			dataID = _dataID;
		}
	}

	protected DataBase data = null;

	public DataBase GetData()
	{
		return data;
	}

	public virtual void SetData(DataBase _data)
	{
		data = _data;
	}
}
