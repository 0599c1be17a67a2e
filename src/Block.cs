using UnityEngine;

/// <summary>
/// One obstacle of a level. A hit scores _Score plus the ball's chain bonus, plays the hit effect,
/// drops the power-up set for it and removes it; a block with a fall id drops down to the paddle
/// instead of vanishing.
/// </summary>
public class Block : MonoBehaviour 
{
	public int _Score;
	public int _TypeOfBlock;
	/// <summary>
	/// An eCollectiblesState value dropped when the block breaks; 0 drops nothing.
	/// </summary>
	public int _PowerUpID;
	/// <summary>
	/// Hit sound picked by LevelMag.DestroyEffect, 1 to 5.
	/// </summary>
	public int _HitType;
	/// <summary>
	/// "candy", "coin", "socks" or "cap": the block falls and counts as that item when the paddle
	/// catches it. Empty for blocks that just break.
	/// </summary>
	public string _FallObjectID = string.Empty;

	private float mfFallSpeed = 3.0f;

	public int GetScore()
	{
		return _Score;
	}

	public int GetTypeOfBlock()
	{
		return _TypeOfBlock;
	}

	/// <summary>
	/// Nothing asks a block for the group it was put in, so the id is not kept.
	/// </summary>
	public void SetStaticID(int pId)
	{
	}

	public void SetPowerUpID(int pId)
	{
		_PowerUpID = pId;
	}

	public void SetTriger(bool pState)
	{
		collider.isTrigger = pState;
	}

	public string GetFallObjectID()
	{
		return _FallObjectID;
	}

	/// <summary>
	/// A normal ball's hit: every block breaks at its first hit, as under the heavy ball.
	/// </summary>
	public void Destory(int pScore)
	{
		ImideteDestroyGameObject(pScore);
	}

	public void ImideteDestroyGameObject(int pScore)
	{
		LevelMag tLevelMag = transform.root.GetComponent<LevelMag>();
		tLevelMag.SetScore(_Score + pScore);
		tLevelMag.DestroyEffect(transform.position, _HitType, _PowerUpID != 0);
		if(_PowerUpID != 0)
			tLevelMag.SetPowerUp((eCollectiblesState)_PowerUpID, transform.position);
		if(_TypeOfBlock == (int)eObsType.Obs_Bulb)
			GameplayHandler.Instance.CollectedObjectType(eCollectableType.Hit_bulb);

		if(_FallObjectID != string.Empty)
		{
			// Out of the level's pattern, so the level can complete while it falls.
			tLevelMag.SetObjectAsRemoveFromeStaticChild(gameObject);
			gameObject.tag = "collectibles";
			collider.isTrigger = true;
			gameObject.AddComponent<Collectibles>().collectibleID = eCollectiblesState.Collectibles_fallingObjects;
			gameObject.AddComponent<Rigidbody>().velocity = new Vector3(0f, -mfFallSpeed, 0f);
		}
		else
			Destroy(gameObject);
	}

	/// <summary>
	/// A falling block is gone once the paddle caught it or it left the screen.
	/// </summary>
	public void DestroyOnFallyObject()
	{
		Destroy(gameObject);
	}
}
