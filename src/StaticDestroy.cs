using UnityEngine;

/// <summary>
/// Holder of a group of obstacles (LevelHandler.SetStaticObject). A holder placed in the level's
/// pattern removes itself once its obstacles are gone, so the level can complete.
/// </summary>
public class StaticDestroy : MonoBehaviour 
{
	public bool _IsGrandChildToPattern;
	public int _Id;

	public void SetParameters(bool tIsGrandChildToPattern, int tId)
	{
		_IsGrandChildToPattern = tIsGrandChildToPattern;
		_Id = tId;
	}

	public int GetId()
	{
		return _Id;
	}

	void Update () 
	{
		if(_IsGrandChildToPattern && transform.childCount == 0)
			Destroy(gameObject);
	}
}
