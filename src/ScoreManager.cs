/*
 * Plain value structs holding a user id with a score, and user profile and rank fields.
 */
using UnityEngine;

public  struct ScoreData
{
	public string	_ScoreUserId;
	public double	_Score;
}

public  struct UserData
{
	public string	_UserId;
	public string	_UserName;
	public string	_UserImageURL;
	
	public double	_UserScore;
	public int		_UserRank;
}
