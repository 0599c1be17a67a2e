using UnityEngine;

/// <summary>
/// Once enabled, moves its object along the Bezier curve of _Points (world positions: start,
/// control points, end) in _Time seconds, then stops at the end and disables itself.
/// </summary>
public class BezierScript : MonoBehaviour
{
	public Vector3[] _Points = new Vector3[0];
	public float _Time = 1.0f;

	private float mfProgress = 0;

	void Update()
	{
		if(_Points.Length == 0)
			return;
		mfProgress += Time.deltaTime / _Time;
		if(mfProgress >= 1)
		{
			mfProgress = 1;
			enabled = false;
		}
		transform.position = PointAt(mfProgress);
	}

	private Vector3 PointAt(float t)
	{
		Vector3[] tPoints = (Vector3[])_Points.Clone();
		for(int n = tPoints.Length - 1; n > 0; n--)
		{
			for(int i = 0; i < n; i++)
			{
				tPoints[i] = tPoints[i] + (tPoints[i + 1] - tPoints[i]) * t;
			}
		}
		return tPoints[0];
	}
}
