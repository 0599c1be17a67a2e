/*
 * Fills one leaderboard row with a player's rank, name, score and star rating, playing an entry
 * animation on each element as it is set; HideAll plays the matching exit animations. The name
 * line is built from two cached parts, so either setter redraws it using the other's last value.
 */
using UnityEngine;

public class LevelSelectPlayerData : MonoBehaviour {
	
	public GUIItemText _TextName;
	public GUIItemText _TextScore;
	public GUIItem 	_Star1;
	public GUIItem	_Star2;
	public GUIItem	_Star3;
	public GUIItem _Alpha;
	
	/// <summary>
	/// Shown until SetRank replaces it; set values take the form "3. " with a trailing space.
	/// </summary>
	private string mRank = "1.";
	private string mName = string.Empty;
	
	#region Public_Functions
	public void SetPlayerScoreData(UserData pData)
	{		
		_Alpha.GetComponent<MenuItemEntryAnim>().beginAnimationWithCallBack(null);
		SetRank(pData._UserRank);
		SetName(pData._UserName);
		SetScore(pData._UserScore);
	}
	private void SetScore(double pScore)
	{
		// Concatenating with an empty string turns the double into its default text form.
		_TextScore.guiText.text = string.Empty + pScore;
		_TextScore.GetComponent<MenuItemEntryAnim>().beginAnimationWithCallBack(null);
	}
	public void SetStarRating(int pRating)
	{
		// Stars show cumulatively: a rating of 2 animates the first two, and 0 or less animates
		// none.
		if(pRating >= 1)
			_Star1.GetComponent<MenuItemEntryAnim>().beginAnimationWithCallBack(null);
		if(pRating >= 2)
			_Star2.GetComponent<MenuItemEntryAnim>().beginAnimationWithCallBack(null);
		if(pRating >= 3)
			_Star3.GetComponent<MenuItemEntryAnim>().beginAnimationWithCallBack(null);
		
	}
	
	#endregion
	#region Private_Functions
	private void SetName(string pString)
	{
		mName = pString;
		_TextName.guiText.text = mRank + mName;
		_TextName.GetComponent<MenuItemEntryAnim>().beginAnimationWithCallBack(null);
	}
	
	private void SetRank(int pValue)
	{
		mRank = string.Empty+pValue + ". ";
		_TextName.guiText.text = mRank + mName;	
	}
	public void HideAll()
	{
		_TextName.GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack(null);
		_TextScore.GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack(null);
		_Star1.GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack(null);
		_Star2.GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack(null);
		_Star3.GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack(null);
		_Alpha.GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack(null);
		
	}
	#endregion
	// Update is called once per frame
	void Update () {
	
	}
}
