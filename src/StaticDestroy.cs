using UnityEngine;

/// <summary>
/// Holder of a group of obstacles (LevelHandler.SetStaticObject). A holder placed in the level's
/// pattern removes itself once its obstacles are gone, so the level can complete.
/// </summary>
public class StaticDestroy : MonoBehaviour 
{
	private bool mbIsGrandChildToPattern;
	private int miId;

	public void SetParameters(bool tIsGrandChildToPattern, int tId)
	{
		mbIsGrandChildToPattern = tIsGrandChildToPattern;
		miId = tId;
	}

	public int GetId()
	{
		return miId;
	}

	void Update () 
	{
		if(mbIsGrandChildToPattern && transform.childCount == 0)
			Destroy(gameObject);
	}
}
