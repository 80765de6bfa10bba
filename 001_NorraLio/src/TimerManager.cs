// SKELETON: signatures only; issue 4 writes the behaviour.
using System;
using UnityEngine;

public class TimerManager : MonoBehaviour
{
	public static TimerManager Instance { get { return FindObjectOfType<TimerManager>(); } }
	public DateTime getCurrentDateTime() { return DateTime.Now; }
	public int getCurrentTimestamp() { return 0; }
	public int getCheatRefTimestamp() { return 0; }
	public void setTimerObj(int slot, string id, int seconds) { }
	public int getCurrentTimerState(string id) { return 0; }
	public void setTimerState(string id, int state) { }
	public string getPendingTime(string id) { return ""; }
	public int getInitialTimerValue(string id) { return 0; }
	public string generateIdforTimer(int role, int subRole, int upgrade, int level) { return ""; }
}
