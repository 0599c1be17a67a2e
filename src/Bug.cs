using UnityEngine;

/// <summary>
/// Flies from pivot to pivot at two units a second, back to the first after the last.
/// </summary>
public class Bug : linerMove 
{
	public void SetPivotPoints(Vector3[] pvPivot)
	{
		SetParameters(pvPivot, 2.0f, 0, false, true, false);
	}
}
