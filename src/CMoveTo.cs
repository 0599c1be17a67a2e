using UnityEngine;

/// <summary>
/// Moves the target's local position from where it is when the action starts to pPosition.
/// </summary>
public class CMoveTo : CAction
{
	private GameObject mTarget;
	private Vector3 mvStart;
	private Vector3 mvEnd;

	public void actionWith(GameObject pTarget, Vector3 pPosition, float pDuration)
	{
		mTarget = pTarget;
		mvEnd = pPosition;
		mfDuration = pDuration;
	}

	public override void startAction()
	{
		base.startAction();
		mvStart = mTarget.transform.localPosition;
	}

	public override void updateAction(float pProgress)
	{
		mTarget.transform.localPosition = mvStart + (mvEnd - mvStart) * pProgress;
	}
}
