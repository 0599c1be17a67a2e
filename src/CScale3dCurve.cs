using UnityEngine;

/// <summary>
/// Scales the target like CScaleTo, shaped by _Curve (time 0..1 to share of the change, so a curve
/// above 1 overshoots).
/// </summary>
public class CScale3dCurve : CScaleTo
{
	public AnimationCurve _Curve;

	public override void updateAction(float pProgress)
	{
		base.updateAction(_Curve.Evaluate(pProgress));
	}
}
