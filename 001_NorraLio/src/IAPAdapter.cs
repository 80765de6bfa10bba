// SKELETON: signatures only; issue 4 writes the behaviour.
using System.Collections.Generic;
using UnityEngine;

public class IAPAdapter : MonoBehaviour
{
	public static IAPAdapter Instance { get { return FindObjectOfType<IAPAdapter>(); } }
	public delegate void AdsFreeAction();
	public static event AdsFreeAction OnAdsFreeEvent;
	public List<int> _Coinlist;
	public List<string> _Currency;
	public List<string> _TitleName;
	public List<string> _AdsFree;
	public List<string> _SaleList;
	public bool isCoinSelected;
	public bool isDiamondSelected;
	public bool CheckInternet() { return false; }
	public void BuyConsumableCoins1() { }
	public void BuyConsumableCoins2() { }
	public void BuyConsumableCoins3() { }
	public void BuyConsumableCoins4() { }
	public void BuyConsumableCoins5() { }
	public void BuyConsumableCoins6() { }
	public void BuyConsumableDiamond1() { }
	public void BuyConsumableDiamond2() { }
	public void BuyConsumableDiamond3() { }
	public void BuyConsumableDiamond4() { }
	public void BuyConsumableDiamond5() { }
	public void BuyConsumableDiamond6() { }
	public void BuyConsumablePowerUps1() { }
	public void BuyConsumablePowerUps2() { }
	public void BuyConsumablePowerUps3() { }
	public void BuyConsumablePowerUps4() { }
	public void BuyConsumableFullPowerUps() { }
}
