using UnityEngine;

/// <summary>
/// Plays its action over the same duration with an elastic curve: EaseOut overshoots and springs
/// back at the end, EaseIn winds up at the start, EaseInOut does both.
/// </summary>
public class CEaseElastic : CAction
{
	private const float mfPeriod = 0.3f;

	private CAction mAction;
	private EaseType meEaseType;

	public void actionWithAction(CAction pAction, EaseType pEaseType)
	{
		mAction = pAction;
		meEaseType = pEaseType;
	}

	public override void startAction()
	{
		base.startAction();
		mfDuration = mAction.getDuration();
		mAction.startAction();
	}

	public override void updateAction(float pProgress)
	{
		mAction.updateAction(ease(pProgress));
	}

	private float ease(float t)
	{
		if(t <= 0 || t >= 1)
			return t;
		float tPeriod = mfPeriod;
		if(meEaseType == EaseType.EaseOut)
		{
			return Mathf.Pow(2, -10 * t) * Mathf.Sin((t - tPeriod / 4) * 2 * Mathf.PI / tPeriod) + 1;
		}
		if(meEaseType == EaseType.EaseIn)
		{
			t = t - 1;
			return -Mathf.Pow(2, 10 * t) * Mathf.Sin((t - tPeriod / 4) * 2 * Mathf.PI / tPeriod);
		}
		tPeriod = mfPeriod * 1.5f;
		t = t * 2 - 1;
		if(t < 0)
			return -0.5f * Mathf.Pow(2, 10 * t) * Mathf.Sin((t - tPeriod / 4) * 2 * Mathf.PI / tPeriod);
		return Mathf.Pow(2, -10 * t) * Mathf.Sin((t - tPeriod / 4) * 2 * Mathf.PI / tPeriod) * 0.5f + 1;
	}
}
