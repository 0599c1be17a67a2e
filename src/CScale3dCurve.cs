using UnityEngine;

/// <summary>
/// Scales the target from its scale when the action starts to pScale, shaped by _Curve (time 0..1
/// to share of the change, so a curve above 1 overshoots).
/// </summary>
public class CScale3dCurve : CScaleTo
{
	public AnimationCurve _Curve;

	public override void updateAction(float pProgress)
	{
		mTarget.transform.localScale = mvStart + (mvEnd - mvStart) * _Curve.Evaluate(pProgress);
	}
}
