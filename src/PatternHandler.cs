/*
 * Forwards power-up spawn requests, with a position, to the CollectibleHandler on an assigned
 * object and checks the pattern container's child count for completion.
 */
using UnityEngine;
public class PatternHandler : MonoBehaviour
{
	public GameObject _Paddle;

	public GameObject _CollectibleHandler;

	public Transform _Pattern;

	public Transform _StaticPattern;

	public float _InitMoveSpeed;

	private float mfInitMoveTime;

	private bool mbInitMoveFlag;

	private int miCurrentPatternID = 1;

	public void SetPowerUp(eCollectiblesState state, Vector3 pPosition)
	{
		this._CollectibleHandler.GetComponent<CollectibleHandler>().SetCollectible(state, pPosition);
	}

	public void CheckAllCompleted()
	{
		// Zero or one remaining child both count as completed.
		if (this._Pattern.childCount <= 1)
		{
			this.LevelCompleted();
		}
	}

	private void LevelCompleted()
	{
	}

	public void ResetPatternHandler()
	{
		// Back to 1, the field's starting value.
		this.miCurrentPatternID = 1;
	}

	public void SetPauseAllObstacle(bool state)
	{
	}
}
