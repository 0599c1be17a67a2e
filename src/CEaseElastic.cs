using UnityEngine;

/// <summary>
/// Plays its action over the same duration on an elastic ease out: it overshoots the end and
/// springs back to it. EaseOut is the only ease the game asks for.
/// </summary>
public class CEaseElastic : CAction
{
	private CAction mAction;
	private float mfPeriod = 0.3f;

	public void actionWithAction(CAction pAction, EaseType pEaseType)
	{
		mAction = pAction;
	}

	public override void startAction()
	{
		base.startAction();
		mfDuration = mAction.getDuration();
		mAction.startAction();
	}

	public override void updateAction(float pProgress)
	{
		float tEased = 1;
		if(pProgress < 1)
			tEased = Mathf.Pow(2, -10 * pProgress) * Mathf.Sin((pProgress - mfPeriod / 4) * 2 * Mathf.PI / mfPeriod) + 1;
		mAction.updateAction(tEased);
	}
}
