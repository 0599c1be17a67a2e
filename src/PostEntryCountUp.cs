using UnityEngine;

/// <summary>
/// Counts up once its item's entry animation (MenuItemEntryAnim on the same object) has played:
/// the item's text shows the seconds counted, and after 10 seconds _CallBack runs, unless
/// PauseCount stopped it first. Each new entry starts the count again. Real time, as the game
/// stands still (timeScale 0) while it counts.
/// </summary>
public class PostEntryCountUp : MonoBehaviour
{
	public delegate void CountCallBack();

	public CountCallBack _CallBack;

	private int miCount = 10;

	private bool mbCounting = false;
	private float mfStartTime;

	public void PauseCount()
	{
		mbCounting = false;
	}

	void Update()
	{
		if(GetComponent<MenuItemEntryAnim>().mbAnimating)
		{
			mbCounting = true;
			mfStartTime = Time.realtimeSinceStartup;
		}
		else if(mbCounting)
		{
			float tSeconds = Time.realtimeSinceStartup - mfStartTime;
			guiText.text = string.Empty + (int)tSeconds;
			if(tSeconds >= miCount)
			{
				mbCounting = false;
				_CallBack();
			}
		}
	}
}
