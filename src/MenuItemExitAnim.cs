using UnityEngine;

/// <summary>
/// Takes its item out: the item shrinks to nothing in _Duration seconds of real time and is then
/// hidden (deactivated, its scale put back for the next entry); the callback gets the item.
/// </summary>
public class MenuItemExitAnim : MonoBehaviour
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
	/// An item already hidden has nothing to play: the callback comes at once. An entry still
	/// playing stops.
	/// </summary>
	public void beginAnimationWithCallBack(AnimationCallBack pCallBack = null)
	{
		mCallBack = pCallBack;
		if(!gameObject.activeSelf)
		{
			Finish();
			return;
		}
		if(!mbScaleKept)
		{
			mvScale = transform.localScale;
			mbScaleKept = true;
		}
		MenuItemEntryAnim tEntry = GetComponent<MenuItemEntryAnim>();
		if(tEntry != null)
			tEntry.mbAnimating = false;

		mfStartTime = Time.realtimeSinceStartup;
		mbAnimating = true;
	}

	void Update()
	{
		if(mbAnimating)
		{
			float tProgress = (Time.realtimeSinceStartup - mfStartTime) / _Duration;
			if(tProgress < 1)
			{
				transform.localScale = mvScale * (1 - tProgress);
			}
			else
			{
				transform.localScale = mvScale;
				gameObject.SetActive(false);
				Finish();
			}
		}
	}

	private void Finish()
	{
		mbAnimating = false;
		if(mCallBack != null)
			mCallBack(gameObject);
	}
}
