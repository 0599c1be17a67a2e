/*
 * Drives a TextMesh label from the WaitForBonus component on the same object. Awake subscribes to
 * its tick, completion and delivery callbacks, so the label shows the reported seconds, then
 * COLLECT with the alarm object switched on, then OPEN GIFT. OnGiftCollected restarts the wait.
 */
using UnityEngine;

public class BonusTimer : MonoBehaviour 
{
	private WaitForBonus mWaitForBonus;
	public TextMesh _TextMesh;
	public GameObject _AlaramOn;
	// Use this for initialization
	void Awake ()
	{
		mWaitForBonus = GetComponent<WaitForBonus>();
		mWaitForBonus._TimerUpdateCallBack 		+= 	TimeUpdate;
		mWaitForBonus._WaitCompleteCallBack		+=	TimerComplete;
		mWaitForBonus._BonusDelivered			+=	OnBonusDelivered;
		
	}
	
	public void OnGiftCollected()
	{
		mWaitForBonus.ReStartTimer();
	}
	
	
	private void OnBonusDelivered()
	{
		if(_TextMesh != null)
		{
			_TextMesh.text = "OPEN GIFT";
		}
	}
	
	private void TimeUpdate(int seconds)
	{		
		if(_TextMesh != null)
		{
			// Splits the seconds into four digits. For example, 754 gives 1, 2, 3 and 4 and shows
			// "12 : 34". From 6000 seconds on, the first part grows past one digit.
			int iTime = seconds;
			int iDiv = iTime/600;
			string M1 = (iDiv > 0)? ""+iDiv : "0";
			
			iTime = iTime - (iDiv*600);
			iDiv = iTime/60;
			string M2 = (iDiv > 0)? ""+iDiv : "0";

			iTime = iTime - (iDiv*60);
			iDiv = iTime/10;
			string S1 = (iDiv > 0)? ""+iDiv : "0";

			iTime = iTime - (iDiv*10);
			iDiv = iTime/1;
			string S2 = (iDiv > 0)? ""+iDiv : "0";

			iTime = iTime - (iDiv*1);
			
			_TextMesh.text = ""+M1 + M2 + " : " + S1+S2;
		}
	}
	
	private void TimerComplete()
	{
		if(_TextMesh != null)
		{
			_TextMesh.text = "COLLECT";
			_AlaramOn.SetActive(true);
		}
	}
}
