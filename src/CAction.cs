using UnityEngine;

/// <summary>
/// Base of the timed actions, added as components to a holder object. runAction starts one and
/// its Update drives it on game time until it is complete; an action placed inside another
/// (sequence, spawn, repeat, ease) is driven by that one instead. Actions never remove
/// themselves: whoever made the holder destroys it.
/// </summary>
public class CAction : MonoBehaviour
{
	protected float mfDuration = 0;
	protected bool mbDone = false;

	private ActionState meState = ActionState.ActionNotRunning;
	private float mfElapsed = 0;

	public void runAction()
	{
		startAction();
		meState = ActionState.ActionRun;
	}

	public void pauseAction()
	{
		if(meState == ActionState.ActionRun)
			meState = ActionState.ActionPause;
	}

	public void resumeAction()
	{
		if(meState == ActionState.ActionPause)
			meState = ActionState.ActionRun;
	}

	protected void Update()
	{
		if(meState == ActionState.ActionRun)
		{
			stepAction(Time.deltaTime);
			if(mbDone)
				meState = ActionState.ActionComplete;
		}
	}

	public virtual void startAction()
	{
		mfElapsed = 0;
		mbDone = false;
	}

	/// <summary>
	/// Moves the action on by pDelta seconds; an action of no duration completes on its first step.
	/// </summary>
	public virtual void stepAction(float pDelta)
	{
		mfElapsed += pDelta;
		float tProgress = 1;
		if(mfDuration > 0)
			tProgress = Mathf.Min(1, mfElapsed / mfDuration);
		updateAction(tProgress);
		if(tProgress >= 1)
			mbDone = true;
	}

	/// <summary>
	/// Applies the action at pProgress, 0 at its start and 1 at its end.
	/// </summary>
	public virtual void updateAction(float pProgress)
	{
	}

	public bool isDone()
	{
		return mbDone;
	}

	public float getDuration()
	{
		return mfDuration;
	}
}
