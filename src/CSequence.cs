using UnityEngine;

/// <summary>
/// Runs its actions one after another; the next starts in the step the previous one completes.
/// </summary>
public class CSequence : CAction
{
	private CAction[] mActions;
	private int miIndex;

	public void actionWithActions(params CAction[] pActions)
	{
		mActions = pActions;
	}

	public override void startAction()
	{
		base.startAction();
		miIndex = 0;
		mActions[0].startAction();
	}

	public override void stepAction(float pDelta)
	{
		mActions[miIndex].stepAction(pDelta);
		while(mActions[miIndex].isDone())
		{
			miIndex++;
			if(miIndex == mActions.Length)
			{
				mbDone = true;
				return;
			}
			mActions[miIndex].startAction();
			mActions[miIndex].stepAction(0);
		}
	}
}
