// Stand-in for the Facebook SDK for Unity: the SDK's own object that hands its answers to the game on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the answers FB owes and hands them over on the next frame, or once their wait is over, oldest
/// first. FB is initialised while this object lives.
/// </summary>
public class FBAnswers : MonoBehaviour
{
	internal bool mbInitialized = false;
	readonly List<KeyValuePair<float, Action>> mPending = new List<KeyValuePair<float, Action>>();

	internal void Later(Action pAnswer, float pWait = 0f)
	{
		mPending.Add(new KeyValuePair<float, Action>(Time.realtimeSinceStartup + pWait, pAnswer));
	}

	// A sign-out ends the answers still owed.
	internal void Drop()
	{
		mPending.Clear();
	}

	void Update()
	{
		// Answers asked for while these run wait for the next frame.
		float tNow = Time.realtimeSinceStartup;
		List<Action> tDue = mPending.FindAll(p => p.Key <= tNow).ConvertAll(p => p.Value);
		mPending.RemoveAll(p => p.Key <= tNow);
		foreach (Action tAnswer in tDue)
		{
			tAnswer();
		}
	}
}
