/*
 * Four action states, numbered 0 to 3 by declaration order.
 */
using UnityEngine;


public enum ActionState
{
	ActionNotRunning,
	ActionRun,
	ActionPause,
	ActionComplete,
}
