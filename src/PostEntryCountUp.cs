using UnityEngine;

/// <summary>
/// Counts up once its item's entry animation (MenuItemEntryAnim on the same object) has played:
/// the item's text shows the seconds counted, and after _Count seconds _CallBack runs, unless
/// PauseCount stopped it first. Each new entry starts the count again. Real time, as the game
/// stands still (timeScale 0) while it counts.
/// </summary>
public class PostEntryCountUp : MonoBehaviour
{
	public delegate void CountCallBack();

	public int _Count = 10;
	[HideInInspector]
	public CountCallBack _CallBack;

	private bool mbWaitingForEntry = false;
	private bool mbCounting = false;
	private float mfStartTime;

	public void PauseCount()
	{
		mbWaitingForEntry = false;
		mbCounting = false;
	}

	void Update()
	{
		if(GetComponent<MenuItemEntryAnim>().mbAnimating)
		{
			mbWaitingForEntry = true;
			mbCounting = false;
			return;
		}
		if(mbWaitingForEntry)
		{
			mbWaitingForEntry = false;
			mbCounting = true;
			mfStartTime = Time.realtimeSinceStartup;
		}
		if(mbCounting)
		{
			float tSeconds = Time.realtimeSinceStartup - mfStartTime;
			if(guiText != null)
				guiText.text = string.Empty + (int)tSeconds;
			if(tSeconds >= _Count)
			{
				mbCounting = false;
				if(_CallBack != null)
					_CallBack();
			}
		}
	}
}
