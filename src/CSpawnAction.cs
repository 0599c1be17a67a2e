/*
 * Starts all child actions at once and passes each step's delta to every child not yet done, so
 * the spawn lasts as long as its longest child.
 */
using UnityEngine;

/// <summary>
/// Runs its actions together; complete when all of them are.
/// </summary>
public class CSpawnAction : CAction
{
	private CAction[] mActions;

	public void actionWithActions(params CAction[] pActions)
	{
		mActions = pActions;
	}

	public override void startAction()
	{
		base.startAction();
		for(int i = 0; i < mActions.Length; i++)
			mActions[i].startAction();
	}

	public override void stepAction(float pDelta)
	{
		bool tAllDone = true;
		for(int i = 0; i < mActions.Length; i++)
		{
			// A finished child is skipped, so its update is not applied again and a CCallFunc
			// child calls back only once.
			if(!mActions[i].isDone())
			{
				mActions[i].stepAction(pDelta);
				if(!mActions[i].isDone())
					tAllDone = false;
			}
		}
		mbDone = tAllDone;
	}
}
