using UnityEngine;

/// <summary>
/// Calls its callback once, when it is reached.
/// </summary>
public class CCallFunc : CAction
{
	public delegate void CallBack();

	private CallBack mCallBack;

	public void actionWithCallBack(CallBack pCallBack)
	{
		mCallBack = pCallBack;
	}

	public override void updateAction(float pProgress)
	{
		mCallBack();
	}
}
