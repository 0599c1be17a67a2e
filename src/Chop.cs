using UnityEngine;

/// <summary>
/// The level-complete effect. When it has played for _Duration seconds it hands the candy bonus to
/// the callback, which starts the candy shower, and removes itself.
/// </summary>
public class Chop : MonoBehaviour 
{
	public delegate void CandyFallCallBack(int tNumCandy);

	public float _Duration = 1.0f;

	private CandyFallCallBack mCallBack;
	private int miCandyBonus;
	private float mfCount;

	public void SetCandyFallgCallBack(CandyFallCallBack pCallBack, int pCandyBonus)
	{
		mCallBack = pCallBack;
		miCandyBonus = pCandyBonus;
		mfCount = 0f;
	}

	void Update () 
	{
		if(mCallBack != null)
		{
			mfCount += Time.deltaTime;
			if(mfCount >= _Duration)
			{
				mCallBack(miCandyBonus);
				mCallBack = null;
				Destroy(gameObject);
			}
		}
	}
}
