using UnityEngine;

/// <summary>
/// Scales the target from its scale when the action starts to pScale.
/// </summary>
public class CScaleTo : CAction
{
	private GameObject mTarget;
	private Vector3 mvStart;
	private Vector3 mvEnd;

	public void actionWith(GameObject pTarget, Vector3 pScale, float pDuration)
	{
		mTarget = pTarget;
		mvEnd = pScale;
		mfDuration = pDuration;
	}

	public override void startAction()
	{
		base.startAction();
		mvStart = mTarget.transform.localScale;
	}

	public override void updateAction(float pProgress)
	{
		mTarget.transform.localScale = mvStart + (mvEnd - mvStart) * pProgress;
	}
}
