using UnityEngine;

/// <summary>
/// Brings its item in: the item is shown and grows from nothing to its own scale in _Duration
/// seconds, then the callback gets the item. It runs on real time, so it also plays while the
/// game is paused (timeScale 0).
/// </summary>
public class MenuItemEntryAnim : MonoBehaviour
{
	public delegate void AnimationCallBack(GameObject obj);

	public float _Duration = 0.2f;
	[HideInInspector]
	public bool mbAnimating = false;

	private AnimationCallBack mCallBack;
	private float mfStartTime;
	private Vector3 mvScale;
	private bool mbScaleKept = false;

	/// <summary>
	/// Starting again restarts the animation with the new callback; an exit still playing stops.
	/// </summary>
	public void beginAnimationWithCallBack(AnimationCallBack pCallBack = null)
	{
		if(!mbScaleKept)
		{
			mvScale = transform.localScale;
			mbScaleKept = true;
		}
		MenuItemExitAnim tExit = GetComponent<MenuItemExitAnim>();
		if(tExit != null)
			tExit.mbAnimating = false;

		mCallBack = pCallBack;
		mfStartTime = Time.realtimeSinceStartup;
		mbAnimating = true;
		transform.localScale = Vector3.zero;
		gameObject.SetActive(true);
	}

	void Update()
	{
		if(mbAnimating)
		{
			float tProgress = (Time.realtimeSinceStartup - mfStartTime) / _Duration;
			if(tProgress < 1)
			{
				transform.localScale = mvScale * tProgress;
			}
			else
			{
				transform.localScale = mvScale;
				mbAnimating = false;
				if(mCallBack != null)
					mCallBack(gameObject);
			}
		}
	}
}
