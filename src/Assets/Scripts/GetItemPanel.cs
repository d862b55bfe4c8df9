using System;
using UnityEngine;

public class GetItemPanel : MonoBehaviour
{
	public bool bAD;
	public bool bShop;
	public int boxTier;
	public int index;

	public void SetButton()
	{
		throw new NotImplementedException("issue 5");
	}
}
