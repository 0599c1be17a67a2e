using UnityEngine;

/// <summary>
/// Scales the target from its scale when the action starts to pScale, shaped by _Curve (time 0..1
/// to share of the change, so a curve above 1 overshoots).
/// </summary>
public class CScale3dCurve : CAction
{
	public AnimationCurve _Curve;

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
		mTarget.transform.localScale = mvStart + (mvEnd - mvStart) * _Curve.Evaluate(pProgress);
	}
}
