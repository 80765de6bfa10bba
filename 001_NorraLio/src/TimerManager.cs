using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's clock and its named timers. It gives the device date and time, the time as whole
/// seconds since 1 January 1970 (UTC), and how far the device clock was set back since the latest
/// time the game saw. Each named timer is a TimerObj on a child object named after the timer id,
/// so it saves its countdown under that name and keeps counting while the app is closed.
/// </summary>
public class TimerManager : MonoBehaviour
{
	private static TimerManager sInstance;

	public static TimerManager Instance
	{
		get
		{
			if (sInstance == null)
			{
				sInstance = FindObjectOfType<TimerManager>();
			}
			return sInstance;
		}
	}

	private static readonly DateTime sEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	private Dictionary<string, TimerObj> mTimerObjList = new Dictionary<string, TimerObj>();

	void Awake()
	{
		if (sInstance != null && sInstance != this)
		{
			Destroy(gameObject);
			return;
		}
		sInstance = this;
		DontDestroyOnLoad(gameObject);
		SaveLatestTimestamp();
	}

	/// <summary>
	/// Leaving the app is the last time seen before the clock may be changed outside it.
	/// </summary>
	void OnApplicationPause(bool paused)
	{
		SaveLatestTimestamp();
	}

	/// <summary>
	/// Keeps the latest time the game has seen. A clock set back leaves it where it was, so the
	/// set-back stays measurable until the clock passes it again.
	/// </summary>
	private void SaveLatestTimestamp()
	{
		int now = getCurrentTimestamp();
		if (now > SavedData.GetData(SavedData.INT_PREF.PREF_LAUNCH_TIMESTAMP))
		{
			SavedData.StoreData(SavedData.INT_PREF.PREF_LAUNCH_TIMESTAMP, now);
		}
	}

	public DateTime getCurrentDateTime()
	{
		return DateTime.Now;
	}

	public int getCurrentTimestamp()
	{
		return (int)(DateTime.UtcNow - sEpoch).TotalSeconds;
	}

	/// <summary>
	/// How far the clock is behind the latest time the game saw: negative seconds when it was set
	/// back, otherwise 0. For example a clock put back by two minutes gives -120.
	/// </summary>
	public int getCheatRefTimestamp()
	{
		int difference = getCurrentTimestamp() - SavedData.GetData(SavedData.INT_PREF.PREF_LAUNCH_TIMESTAMP);
		return difference < 0 ? difference : 0;
	}

	/// <summary>
	/// Slot 0 sets up the timer with this id, taking up a countdown saved before the app closed;
	/// with none saved it stays in state None (2). Slot 1 starts its countdown of the given seconds
	/// (state Start, 0). The timer object is made on first use.
	/// </summary>
	public void setTimerObj(int slot, string id, int seconds)
	{
		TimerObj timer = GetTimerObj(id);
		if (slot == 0)
		{
			timer._Time1 = seconds;
			timer.getInitTimerState();
		}
		else
		{
			timer.setTimer(seconds);
		}
	}

	/// <summary>
	/// The TimerObj.State of the timer as a number: 0 Start (running), 1 Stop, 2 None (not
	/// started), 3 Equip (finished), 4 Equipped. A timer not set up yet reads as None.
	/// </summary>
	public int getCurrentTimerState(string id)
	{
		TimerObj timer;
		if (!mTimerObjList.TryGetValue(id, out timer))
		{
			return (int)TimerObj.State.None;
		}
		return (int)timer.timerState;
	}

	public void setTimerState(string id, int state)
	{
		GetTimerObj(id).timerState = (TimerObj.State)state;
	}

	/// <summary>
	/// Time left as "hh:mm:ss" while the timer runs.
	/// </summary>
	public string getPendingTime(string id)
	{
		return GetTimerObj(id).currentTimer;
	}

	/// <summary>
	/// Full wait of an upgrade timer, read from the upgrade table by the id that
	/// generateIdforTimer made.
	/// </summary>
	public int getInitialTimerValue(string id)
	{
		return CharUpgradeManager.Instance.getUpgradeArrivalTimerValue(id);
	}

	/// <summary>
	/// Id of an upgrade timer: role, subrole, upgrade and level joined with "_", e.g. "0_1_2_3".
	/// </summary>
	public string generateIdforTimer(int role, int subRole, int upgrade, int level)
	{
		return role + "_" + subRole + "_" + upgrade + "_" + level;
	}

	private TimerObj GetTimerObj(string id)
	{
		TimerObj timer;
		if (!mTimerObjList.TryGetValue(id, out timer) || timer == null)
		{
			GameObject timerObject = new GameObject(id);
			timerObject.transform.SetParent(transform, false);
			timer = timerObject.AddComponent<TimerObj>();
			timer.timerObjId = id;
			// Unity's serializer fills this field on a new component; set here so it holds anywhere.
			timer.savedLastTime = new SaveLastTime();
			mTimerObjList[id] = timer;
		}
		return timer;
	}
}
