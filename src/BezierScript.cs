using UnityEngine;

/// <summary>
/// Once enabled, moves its object along the Bezier curve of _Points (world positions: start,
/// control points, end) in _Time seconds, then stays at the end and disables itself.
/// </summary>
public class BezierScript : MonoBehaviour
{
	public Vector3[] _Points;
	public float _Time = 1.0f;

	private float mfProgress = 0;

	void Update()
	{
		mfProgress = Mathf.Min(mfProgress + Time.deltaTime / _Time, 1);
		if(mfProgress == 1)
			enabled = false;
		transform.position = PointAt(mfProgress);
	}

	private Vector3 PointAt(float t)
	{
		Vector3[] tPoints = (Vector3[])_Points.Clone();
		for(int n = tPoints.Length - 1; n > 0; n--)
		{
			for(int i = 0; i < n; i++)
				tPoints[i] = tPoints[i] + (tPoints[i + 1] - tPoints[i]) * t;
		}
		return tPoints[0];
	}
}
