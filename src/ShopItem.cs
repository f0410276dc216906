/*
 * One hint product slot of the shop: its button reports the slot's id, and its label shows the
 * price.
 */
using System;
using UnityEngine;

public class ShopItem : MonoBehaviour
{
	[SerializeField]
	private UIButton btnBuy = null;
	[SerializeField]
	private UILabel lblPrice = null;

	private int id = -1;

	public void Init(int _id, Action<int> _onClick)
	{
		id = _id;
		EventDelegate.Set(btnBuy.onClick, () => _onClick(id));
	}

	public int GetID()
	{
		return id;
	}

	public void SetPrice(string _price)
	{
		lblPrice.text = _price;
	}
}
