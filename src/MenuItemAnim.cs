using UnityEngine;

/// <summary>
/// Base of an item's entry and exit animations: one plays for 0.2 seconds of real time, so also
/// while the game is paused (timeScale 0), and then calls back with the item.
/// </summary>
public abstract class MenuItemAnim : MonoBehaviour
{
	public delegate void AnimationCallBack(GameObject pItem);

	[HideInInspector]
	public bool mbAnimating = false;

	private float mfDuration = 0.2f;

	private AnimationCallBack mCallBack;
	private float mfStartTime;
	private Vector3 mvScale;
	private bool mbScaleKept = false;

	public void beginAnimationWithCallBack(AnimationCallBack pCallBack = null)
	{
		if(!mbScaleKept)
		{
			mvScale = transform.localScale;
			mbScaleKept = true;
		}
		mCallBack = pCallBack;
		mfStartTime = Time.realtimeSinceStartup;
		mbAnimating = true;
		Begin();
	}

	void Update()
	{
		if(mbAnimating)
		{
			float tProgress = (Time.realtimeSinceStartup - mfStartTime) / mfDuration;
			if(tProgress < 1)
				transform.localScale = mvScale * ScaleAt(tProgress);
			else
				Finish();
		}
	}

	/// <summary>
	/// Starts the animation; the item's other one, if playing, stops.
	/// </summary>
	protected abstract void Begin();

	/// <summary>
	/// The share of the item's own scale at pProgress (0 to 1) of the animation.
	/// </summary>
	protected abstract float ScaleAt(float pProgress);

	protected static void Stop(MenuItemAnim pAnim)
	{
		if(pAnim != null)
			pAnim.mbAnimating = false;
	}

	/// <summary>
	/// Puts the item's own scale back and calls back.
	/// </summary>
	protected virtual void Finish()
	{
		transform.localScale = mvScale;
		mbAnimating = false;
		if(mCallBack != null)
			mCallBack(gameObject);
	}
}
