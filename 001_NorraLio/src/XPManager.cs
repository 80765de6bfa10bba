/*
 * Tracks player XP and derives the level from an inspector list of per-level XP costs. Setting
 * CurrentXP notifies the static XPUpdateEventReceiver subscribers. incrementXP also asks
 * SaveDBManager to persist the new total and reports whether a level was gained. Level, progress
 * fill and reward lookup all work from running sums of the XpValue entries.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using NorraLio;
using UnityEngine.UI;

public class XPManager : MonoBehaviour
{
	#region SINGLETON PATTERN
	static XPManager sInstance;
	
	public static XPManager Instance
	{
		get 
		{
			if (sInstance == null)
			{
				sInstance = FindObjectOfType<XPManager>();
			}
			return XPManager.sInstance;
		}
	}
	#endregion
	
	#region VARIABLES & PROPERTIES
	[SerializeField]
	private int mCurrentXP;
	
	public int CurrentXP{ get{return mCurrentXP;} 
		set{
			
			// The event fires on every assignment, even when the value is unchanged.
			mCurrentXP = value ;
			if(XPUpdateEventReceiver != null)
				XPUpdateEventReceiver(mCurrentXP);
		}}
	#endregion
	
	#region XP UPDATE EVENT RECEIVER
	public delegate void XPUpdateEventDelegate(int amount);
	public static XPUpdateEventDelegate XPUpdateEventReceiver;
	#endregion
	#region INCREMENT XP
	/// <summary>
	/// Compares the level before and after the addition and returns true if at least one level was
	/// gained.
	/// </summary>
	public bool incrementXP(int value){
	int prevLevelConvert=GetLevelNo();
		CurrentXP +=value;
		SaveDBManager.Instance.updateXPInSaveDB();
	int finalLevelConvert=GetLevelNo();
		if(finalLevelConvert>prevLevelConvert)
		{
			return true;
		}
		else return false;
	}
	#endregion
	
	[Serializable]
	public class XPDataContainer
	{
		[SerializeField]
		private int _XpValue;
		[SerializeField]
		private int _XpReward;
		
		public int XpValue {
			get {
				return _XpValue;
			}
			set {
				_XpValue = value;
			}
		}
		public int XpReward {
			get {
				return _XpReward;
			}
			set {
				_XpReward = value;
			}
		}
	}
	
	[SerializeField]
	private List<XPDataContainer> _XPDataContainerList = new List<XPDataContainer>();
	
	void Start()
	{
	}
	
	/// <summary>
	/// With costs [100,200,300], XP 150 passes 100 but not 300, so it returns 2. XP of exactly 100
	/// also returns 2 because the comparison is strict. XP of 600 or more returns Count, which is
	/// 3.
	/// </summary>
	public int GetLevelNo()
	{
	int total = 0;	
		for(int i=0;i<_XPDataContainerList.Count;i++)
		{
			total+=_XPDataContainerList[i].XpValue;
			if(total>CurrentXP)
			{
				return ++i;
			}
			
		}
	return _XPDataContainerList.Count;
	}
	
	/// <summary>
	/// Gives progress within the current level. With costs [100,200,300] and XP 150, i=1 gives
	/// (150-100)/(300-100) = 0.25. In the first level it is XP/100, and past the last threshold it
	/// returns 1.
	/// </summary>
	public float GetXpFiller()
	{
	int total = 0;	
	List<int> totalArray = GetTotalArray ();
		for(int i=0;i<_XPDataContainerList.Count;i++)
		{
			
			total+=_XPDataContainerList[i].XpValue;	
			if(total>mCurrentXP)
			{
				int currentLevelMultiplier = 0;
				int targetLevelMultiplier = 0;
				if(i==0)
				{
				currentLevelMultiplier = mCurrentXP;
					targetLevelMultiplier = totalArray[i];
				return ((float)currentLevelMultiplier / (float)targetLevelMultiplier);
				}
				
				currentLevelMultiplier =(mCurrentXP-totalArray[i-1]);
			    targetLevelMultiplier = totalArray[i]-totalArray[i-1];
				return ((float)currentLevelMultiplier / (float)targetLevelMultiplier);
			}
			
		}	

		return 1;
		
	}
	/// <summary>
	/// Running totals, e.g. [100,200,300] becomes [100,300,600].
	/// </summary>
	private List<int> GetTotalArray()
	{
		List<int> total = new List<int> ();
		int currentTotal = 0;	
		
		for(int i=0;i<_XPDataContainerList.Count;i++)
		{
			currentTotal+=_XPDataContainerList[i].XpValue;
			total.Add (currentTotal);
		}
		
		return total;
	}
	
	public int GetLevelUpReward()
	{
		// Reads the entry of the level just completed, so level 2 reads entry 0. At level 1 the
		// index is -1 and the List indexer throws ArgumentOutOfRangeException.
		return _XPDataContainerList[GetLevelNo()-2].XpReward;
	}
}
