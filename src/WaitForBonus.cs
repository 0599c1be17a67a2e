/*
 * Runs a countdown of _WaitForSeconds that survives restarts, and stops it when a bonus is due.
 * The current time in ticks ("TimeBefore") and the whole seconds left ("TimeRemaining") are saved
 * to PlayerPrefs on destroy, quit and pause. Init runs at Start and again on resume, and subtracts
 * the time spent away from the saved remainder. Update counts down using frame time, saving and
 * reporting each whole second. DeliverGift stops the timer and fires _WaitCompleteCallBack, and
 * ReStartTimer begins a new full wait.
 */
using UnityEngine;

public class WaitForBonus : MonoBehaviour 
{
	public delegate void WaitComplete();
	public WaitComplete _WaitCompleteCallBack;

	public delegate void TimerUpdate(int pSeconds);
	public TimerUpdate _TimerUpdateCallBack;
	
	public delegate void BonusDelivered();
	public BonusDelivered _BonusDelivered;
	
	private bool _TimerActive = false;
	
	public int _WaitForSeconds = 3600;
	private float _RemainingTime = 10000.0f;
	/// <summary>
	/// Whole-second value last saved and reported. Update writes only when the countdown falls at
	/// least a full second below it.
	/// </summary>
	private int _PreviousRemainingTime = 10000;
	
	void Start()
	{
		Init();
	}
	
	public int TimeRemaining()
	{
		return (int)_RemainingTime;
	}
	
	private void Init()
	{
		// Get previous time and deliver the gift if possible
		if(PlayerPrefs.HasKey("TimeBefore"))
		{
			string strTimeBefore = PlayerPrefs.GetString("TimeBefore");
			
			long tTimeBefore =  System.Int64.Parse(strTimeBefore);
			
			long tCurrentTime = System.DateTime.Now.Ticks;
			
			long tTimeDifference = tCurrentTime - tTimeBefore;
			
			// DateTime ticks are 100 ns each, so 1E7 ticks make one second. For example,
			// 6,000,000,000 ticks is 600 s.
			long secondsDiference = (int)(tTimeDifference / (long)1E7);

			PlayerPrefs.SetString("TimeBefore",""+ tCurrentTime);
						
			SetTimeDifferenceSinceLastVisit(secondsDiference);
		}
		else
		{
			long tCurrentTime = System.DateTime.Now.Ticks;
			PlayerPrefs.SetString("TimeBefore",""+ tCurrentTime);
			
			PlayerPrefs.SetInt("TimeRemaining", 0);
			// On first launch there is no stored time, so the bonus is delivered at once and the
			// timer stays inactive.
			DeliverGift();
		}
	}
	
	private void SetTimeDifferenceSinceLastVisit(long tDiff)
	{

		// 3 days: 259200 s. An absence at least this long restarts
		// the full wait instead of continuing it.
		long threeDaysInSeconds = 3 * 24 * 60 * 60;// 3days
		
		if(tDiff >= threeDaysInSeconds)
		{
			// Restart the timer as the waiting time is at least 3 days
			ResetTimer();
		}
		else
		{
			// Continue the remaining time
			_RemainingTime = PlayerPrefs.GetInt("TimeRemaining");
			
			
			// For example, 1000 s stored and 600 s away leaves 400 s. With 1200 s away the result
			// is -200, which is clamped to 0, and Update then delivers on the next frame. Any
			// value above _WaitForSeconds is cut back to it.
			_RemainingTime -= tDiff;
			
			if( _RemainingTime < 0.0f)
			{
				_RemainingTime = 0.0f;
				
			}
			else if(_RemainingTime >= _WaitForSeconds)
			{
				
				_RemainingTime = _WaitForSeconds;
			}
			
			PlayerPrefs.SetInt("TimeRemaining", (int)_RemainingTime);
			
			_TimerActive = true;
		}
	}
	
	void Update()
	{
		if(_TimerActive)
		{
			if(_RemainingTime > 0.0f)
			{			
				_RemainingTime -= Time.deltaTime;
				int remainingTimeInt = (int)_RemainingTime;
				
				// The comparison keeps PlayerPrefs writes and callbacks to about one per second
				// rather than one per frame.
				if((_PreviousRemainingTime - remainingTimeInt) >= 1)
				{
					_PreviousRemainingTime = remainingTimeInt;
					
					PlayerPrefs.SetInt("TimeRemaining", remainingTimeInt);
					if(_TimerUpdateCallBack != null)
						_TimerUpdateCallBack(remainingTimeInt);
				}
			}
			else
			{
				DeliverGift();
			}
		}
	}
	
	private void ResetTimer()
	{
		// Restart the timer
		_RemainingTime = _WaitForSeconds;
		_PreviousRemainingTime = (int)_RemainingTime;
		_TimerActive = true;
		
		PlayerPrefs.SetInt("TimeRemaining", (int)_RemainingTime);
	}
	
	public void ReStartTimer()
	{
		// Stamps the current time so that time away is measured from this restart.
		long tCurrentTime = System.DateTime.Now.Ticks;
		PlayerPrefs.SetString("TimeBefore",""+ tCurrentTime);
		
		ResetTimer();
	}
	
	public void DeliverGift()
	{
		_RemainingTime = 0.0f;
		_PreviousRemainingTime = (int)_RemainingTime;
		_TimerActive = false;
		PlayerPrefs.SetInt("TimeRemaining", _PreviousRemainingTime);
		
		// Set the time for next visit
		long tCurrentTime = System.DateTime.Now.Ticks;
		PlayerPrefs.SetString("TimeBefore",""+ tCurrentTime);
		
		if(_WaitCompleteCallBack != null)
			_WaitCompleteCallBack();
	}
	
	public bool isTimerActive()
	{
		return _TimerActive;
	}
	
	void OnDestroy()
	{
		int remainingTimeInt = (int)_RemainingTime;
		PlayerPrefs.SetInt("TimeRemaining", remainingTimeInt);
		
		// Set the time for next visit
		long tCurrentTime = System.DateTime.Now.Ticks;
		PlayerPrefs.SetString("TimeBefore",""+ tCurrentTime);
	}
	
	void OnApplicationQuit()
	{
		int remainingTimeInt = (int)_RemainingTime;
		PlayerPrefs.SetInt("TimeRemaining", remainingTimeInt);
		
		// Set the time for next visit
		long tCurrentTime = System.DateTime.Now.Ticks;
		PlayerPrefs.SetString("TimeBefore",""+ tCurrentTime);
	}
	
	private void OnApplicationPause(bool pPaused)
	{
		// Pausing saves state the same way as quitting. Resuming reruns Init, which subtracts the
		// paused time from the saved remainder.
		if(pPaused)
		{
			int remainingTimeInt = (int)_RemainingTime;
			PlayerPrefs.SetInt("TimeRemaining", remainingTimeInt);
			
			// Set the time for next visit
			long tCurrentTime = System.DateTime.Now.Ticks;
			PlayerPrefs.SetString("TimeBefore",""+ tCurrentTime);
		}
		else
		{
			Init();
		}
	}
}
