// Stand-in for the Facebook SDK for Unity: the SDK's own object that hands its answers to the game on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the answers FB owes and hands them over on the next frame, oldest first. FB is initialised
/// while this object lives.
/// </summary>
public class FBAnswers : MonoBehaviour
{
	internal bool mbInitialized = false;
	readonly List<Action> mPending = new List<Action>();

	internal void Later(Action pAnswer)
	{
		mPending.Add(pAnswer);
	}

	void Update()
	{
		// Answers asked for while these run wait for the next frame.
		Action[] tDue = mPending.ToArray();
		mPending.Clear();
		foreach (Action tAnswer in tDue)
		{
			tAnswer();
		}
	}
}
