/*
 * List helpers for the hint code: the items of one list that another lacks, and the items that
 * pass a test, both compared with Equals and kept in their order.
 */
using System;
using System.Collections.Generic;

public static class ListUtil
{
	public static List<T> Except<T>(IEnumerable<T> _from, IEnumerable<T> _remove)
	{
		List<T> removeList = new List<T>(_remove);
		List<T> result = new List<T>();
		foreach (T item in _from)
		{
			if (!removeList.Contains(item))
			{
				result.Add(item);
			}
		}
		return result;
	}

	public static List<T> Where<T>(IEnumerable<T> _from, Func<T, bool> _match)
	{
		List<T> result = new List<T>();
		foreach (T item in _from)
		{
			if (_match(item))
			{
				result.Add(item);
			}
		}
		return result;
	}
}
