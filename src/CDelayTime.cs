using UnityEngine;

/// <summary>
/// Does nothing for its duration; used to wait inside a sequence.
/// </summary>
public class CDelayTime : CAction
{
	public void actionWithDuration(float pDuration)
	{
		mfDuration = pDuration;
	}
}
