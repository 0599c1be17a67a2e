using UnityEngine;

/// <summary>
/// The level-complete effect. When it has played for a second it hands the candy bonus to the
/// callback, which starts the candy shower, and removes itself.
/// </summary>
public class Chop : MonoBehaviour 
{
	public delegate void CandyFallCallBack(int tNumCandy);

	private float mfDuration = 1.0f;
	private CandyFallCallBack mCallBack;
	private int miCandyBonus;
	private float mfCount;

	public void SetCandyFallgCallBack(CandyFallCallBack pCallBack, int pCandyBonus)
	{
		mCallBack = pCallBack;
		miCandyBonus = pCandyBonus;
	}

	void Update () 
	{
		mfCount += Time.deltaTime;
		if(mfCount >= mfDuration)
		{
			mCallBack(miCandyBonus);
			Destroy(gameObject);
		}
	}
}
