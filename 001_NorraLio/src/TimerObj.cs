using UnityEngine;
using System;
using UnityEngine.UI;

/// <summary>
/// 
/// Class that drive timed objects outside Unity game loop: objects will be timed even with the app closed
/// timer obj is created withing monos or prefabs , state machine will keep the creation hassle free and simple
/// multiple instances of the timed objects are created without conflict, each one is saved under its game object name
/// 
/// </summary>
public class TimerObj : MonoBehaviour {

	//the Timer Object with your id defined here, this is to differentiate timer objects, to control them from a single class
	public string timerObjId;
	//total Time to be incremented in seconds, initially it is total time will be decremented at every interval
	public int _Time1;

	//Text component for timer
	private Text _Text;
	//Time counter
	public float _tempCounter;
	/// <summary>
	/// Whole seconds elapsed since the countdown began, truncated from _tempCounter.
	/// </summary>
	private int _timeCounter;
	//local variabe used to create & save time external decrement time
	private int _TimeDecrementCounter;
	//local variabe used to create & save current lastTimeStamp with current time
	private int _lastTime;
	private int lastSavedTimeStamp;
	
	private int startTimerTimestamp;
	
	public SaveLastTime savedLastTime; //class that has int lastTimeStamp and int lastTime varaibles
	
	private int dateAsInt; // variabel that stores current date in Int format
	public string currentTimer;
	
	public enum State{ Start, Stop, None ,Equip, Equipped};
	public State timerState = State.None;
	
	
	void Start () {

	}
	
	void Update(){
		
		switch(timerState)
		{
			case State.Start:
				_tempCounter += UnityEngine.Time.deltaTime;
				_timeCounter =(int) _tempCounter;
				// Seconds remaining. For example, _Time1 = 3725 with 0 elapsed shows 01:02:05.
				_TimeDecrementCounter = _Time1 - _timeCounter;

				// 3725 / 3600 = 1 hour, (3725 % 3600) / 60 = 2 minutes, (3725 % 3600) % 60 = 5
				// seconds.
				int hour = _TimeDecrementCounter/3600;                                                                               //timer value to get diplayed
				int min = (_TimeDecrementCounter%3600)/60;
				int sec =(_TimeDecrementCounter %3600)%60;

				currentTimer = String.Format("{0:00}:{1:00}:{2:00}",hour,min,sec);
				
				// The start timestamp plus elapsed seconds is saved so a later launch can measure
				// the time that passed while the app was closed.
				_lastTime = dateAsInt + _timeCounter;												// adds date in int format and time counter, this value basically to create lastTimestamp with relevance
				
				savedLastTime.lastTimestampValue = _lastTime;										// actual lastTimestamp that gets saved
				savedLastTime.lastTimerValue = _TimeDecrementCounter;								//actual localTimer that gets saved
				
				// Once the time runs out, Stop runs once on the next frame and then moves to
				// Equip.
				if(_timeCounter>=_Time1)
				{
					_lastTime = 0;
					timerState = State.Stop;
				}
				break;
			case State.Stop :
				timerReached();
				timerState = State.Equip;
				break;
			case State.None :
				break;

			case State.Equip :
				itemEquipped();

				// Only the energy timer leaves Equip. Other timers stay in Equip and call
				// itemEquipped every frame.
				if(timerObjId.Equals("E_TIMER"))
				{
				if(EnergyManager.Instance.CurrentEnergy<=0)
				{
						EnergyManager.Instance.restartEnergyOnTimerReached();
					
	 			}
					timerState = State.Equipped;
					// A zeroed SaveLastTime makes getLastSavedTime return 0, so the next setTimer
					// starts a full countdown.
					SavedData.StoreData(SavedData.LOCAL_DISK_DATA.LOCAL_TIMESTAMPS,gameObject.name,new SaveLastTime());	// saved time cleared, so the next countdown runs in full
				}
				break;	

			case State.Equipped :
				break;

		}
		
		// Runs every frame, but it writes to disk only while the state is Start.
		saveTimerState();
	}
//=======================================================UTILITY ========================================================

	
	void OnEnable ()
	{
		// Subscribing here and unsubscribing in OnDisable keeps disabled objects from receiving
		// pause events.
		InterruptHandler.OnApplicationPauseEvent+= CbOnApplicationPause;
	}
    void OnDisable ()
	{
		InterruptHandler.OnApplicationPauseEvent -= CbOnApplicationPause;
	}
	/// <summary>
	/// Returns 0 when there is nothing to resume, meaning no saved timestamp or energy was already
	/// decremented. Returns 1 when a saved countdown is resumed.
	/// </summary>
	public int getInitTimerState()
	{
		dateAsInt= TimerManager.Instance.getCurrentTimestamp();
	lastSavedTimeStamp = getLastSavedTime();
	
	Debug.Log("  lastSavedTimeStamp  "+lastSavedTimeStamp);
	//if first time -1
	if(lastSavedTimeStamp <= 0   ){
			return 0;
		}
		else if(EnergyManager.Instance.decrementedEnergy)
		{
			return 0;
		}
	getDifferenceInTimeStamp();
	_Time1 = getUpdatedTimer();   //Time 1 is the saved state from an interrupted instance of an object
	// setTimer reads the saved file again and recomputes the remaining time itself.
	if(_Time1>=0)
	{
		setTimer(_Time1);
	}
	
	return 1;
	}
	public void setTimer( int time)
	{
		_Time1 = time;
		_tempCounter = 0;
		_TimeDecrementCounter = _Time1;
		dateAsInt = TimerManager.Instance.getCurrentTimestamp();				//INT format Timestamp		
		StartTimer(dateAsInt);
		savedLastTime = new SaveLastTime();
		lastSavedTimeStamp = getLastSavedTime();										//lastTime obtained from local disk
		// A missing file gives -1 and a cleared one gives 0. In both cases the full time given is
		// used.
		if(lastSavedTimeStamp <= 0 ){
		return;
		}

			getDifferenceInTimeStamp();
			_Time1 = getUpdatedTimer();
			_TimeDecrementCounter = _Time1;


	}
	public void StartTimer(int startTimeStamp)
	{
		timerState = State.Start;
		startTimerTimestamp = startTimeStamp;
	}
	
	public int getLastSavedTime(){
	SaveLastTime lastSavedTimeStamp =(SaveLastTime)SavedData.GetData( SavedData.LOCAL_DISK_DATA.LOCAL_TIMESTAMPS,gameObject.name );

		if(lastSavedTimeStamp==null){
		return -1;
		}
		else return lastSavedTimeStamp.lastTimestampValue;
	}
	public int getDifferenceInTimeStamp(){
		// Seconds between this start and the last save. For example, saved 1000 and now 1600 gives
		// 600.
		int difference = startTimerTimestamp-lastSavedTimeStamp;
		return difference;
	}

	
	public int getUpdatedTimer(){
		int difference = getDifferenceInTimeStamp();
		// For example, 900 s saved and 600 s passed leaves 300 s. Zero or less marks the timer as
		// reached.
		int updatedTime = getLastTimerValue() - difference;
		if(updatedTime <=0){
		timerReached();
		timerState= State.Stop;
		}
		return updatedTime;
	}
	public void timerReached(){
	currentTimer = "equip";
	
	}
	public void itemEquipped(){
	currentTimer = "equipped";
	
	}
	public int getLastTimerValue(){
		SaveLastTime lastSavedTimer =(SaveLastTime)SavedData.GetData( SavedData.LOCAL_DISK_DATA.LOCAL_TIMESTAMPS ,gameObject.name);
		
		// Callers reach this only after getLastSavedTime found a saved entry.
		return lastSavedTimer.lastTimerValue;
	}
	
	public void saveTimerState(){
		
		// Negative values are clamped to 0 before saving.
		if(savedLastTime.lastTimerValue <=0)
		{
			savedLastTime.lastTimerValue = 0;
		}
		
		if(savedLastTime.lastTimestampValue <=0)
		{
			savedLastTime.lastTimestampValue = 0;
		}
			
		// Saving only while counting keeps the cleared entry written in Equip from being
		// overwritten.
		if(timerState == State.Start){

			SavedData.StoreData(SavedData.LOCAL_DISK_DATA.LOCAL_TIMESTAMPS,gameObject.name,savedLastTime);
			}
	}
	public void CbOnApplicationPause(bool paused)
	{
		if(paused)
		{
		}
	}
}

//This class is used as unit for saving timestamps
	[Serializable]
public class SaveLastTime{
	public int lastTimestampValue;
	public int lastTimerValue;

}
