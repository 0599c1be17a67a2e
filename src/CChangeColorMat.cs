using UnityEngine;

/// <summary>
/// Fades the material's colour from its colour when the action starts to pColor.
/// </summary>
public class CChangeColorMat : CAction
{
	private Material mMaterial;
	private Color mStart;
	private Color mEnd;

	public void actionWith(Material pMaterial, Color pColor, float pDuration)
	{
		mMaterial = pMaterial;
		mEnd = pColor;
		mfDuration = pDuration;
	}

	public override void startAction()
	{
		base.startAction();
		mStart = mMaterial.color;
	}

	public override void updateAction(float pProgress)
	{
		mMaterial.color = Color.Lerp(mStart, mEnd, pProgress);
	}
}
