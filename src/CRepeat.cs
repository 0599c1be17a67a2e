using UnityEngine;

/// <summary>
/// Runs its action pCount times, one run after the other; a negative count (-1) repeats forever.
/// </summary>
public class CRepeat : CAction
{
	private CAction mAction;
	private int miCount;
	private int miRuns;

	public void actionWithAction(CAction pAction, int pCount)
	{
		mAction = pAction;
		miCount = pCount;
	}

	public override void startAction()
	{
		base.startAction();
		miRuns = 0;
		mAction.startAction();
	}

	public override void stepAction(float pDelta)
	{
		mAction.stepAction(pDelta);
		if(mAction.isDone())
		{
			miRuns++;
			if(miCount >= 0 && miRuns >= miCount)
				mbDone = true;
			else
				mAction.startAction();
		}
	}
}
