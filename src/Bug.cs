using UnityEngine;

/// <summary>
/// Flies from pivot to pivot at _Speed, back to the first after the last.
/// </summary>
public class Bug : MonoBehaviour 
{
	public Vector3[] _Pivots = new Vector3[0];
	public float _Speed = 2.0f;

	private int miIndex;

	public void SetPivotPoints(Vector3[] pvPivot)
	{
		_Pivots = pvPivot;
		miIndex = 0;
	}

	void Update () 
	{
		if(_Pivots.Length == 0)
			return;

		Vector3 tDiff = _Pivots[miIndex] - transform.position;
		float tStep = _Speed * Time.deltaTime;
		if(tDiff.magnitude <= tStep)
		{
			transform.position = _Pivots[miIndex];
			miIndex = (miIndex + 1) % _Pivots.Length;
		}
		else
			transform.position = transform.position + tDiff.normalized * tStep;
	}
}
