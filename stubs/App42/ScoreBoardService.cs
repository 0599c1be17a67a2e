// Stand-in for the App42 cloud score board (com.shephertz.app42.paas.sdk.csharp.game: ScoreBoardService, Game, Game.Score).
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.shephertz.app42.paas.sdk.csharp.game
{
	/// <summary>
	/// The scores one answer carries.
	/// </summary>
	public class Game
	{
		public IList<Score> scoreList;

		internal Game(IList<Score> pScores)
		{
			scoreList = pScores;
		}

		public IList<Score> GetScoreList()
		{
			return scoreList;
		}

		public class Score
		{
			internal readonly string mId;
			internal readonly string mUserName;
			internal double mValue;

			internal Score(string pId, string pUserName, double pValue)
			{
				mId = pId;
				mUserName = pUserName;
				mValue = pValue;
			}

			public string GetUserName() { return mUserName; }
			public double GetValue() { return mValue; }
			public string GetScoreId() { return mId; }
		}
	}

	/// <summary>
	/// The score board. It keeps the scores it is given, per game name, in one static store (the real board
	/// is remote, so it outlives the game's objects) and answers every call from them, handing the answer to
	/// the callback at once. A call it cannot serve (no game or user name, an unknown score id) or that matches
	/// no score (the service's not-found answer) reaches OnException; the one blocking call throws instead.
	/// </summary>
	public class ScoreBoardService
	{
		static readonly Dictionary<string, List<Game.Score>> mScores = new Dictionary<string, List<Game.Score>>();
		static int miLastId = 0;

		/// <summary>Empties the board.</summary>
		public static void Reset()
		{
			mScores.Clear();
		}

		public void SaveUserScore(string gameName, string userName, double gameScore, App42CallBack callBack)
		{
			Answer(callBack, delegate
			{
				Game.Score tScore = new Game.Score((++miLastId).ToString(), User(userName), gameScore);
				Scores(gameName).Add(tScore);
				return new Game(new List<Game.Score> { tScore });
			});
		}

		public void GetScoresByUser(string gameName, string userName, App42CallBack callBack)
		{
			Answer(callBack, delegate { return Found(ByUser(gameName, userName)); });
		}

		public Game GetLastScoreByUser(string gameName, string userName)
		{
			return Found(ByUser(gameName, userName).Reverse().Take(1));
		}

		public void EditScoreValueById(string scoreId, double gameScore, App42CallBack callBack)
		{
			Answer(callBack, delegate
			{
				Game.Score tScore = mScores.Values.SelectMany(s => s).FirstOrDefault(s => s.mId == scoreId);
				if (tScore == null)
				{
					throw new Exception("No score with id " + scoreId);
				}
				tScore.mValue = gameScore;
				return new Game(new List<Game.Score> { tScore });
			});
		}

		/// <summary>The best score of each listed user who has one, highest first.</summary>
		public void GetTopNRankersByGroup(string gameName, IList<string> userList, App42CallBack callBack)
		{
			Answer(callBack, delegate
			{
				List<Game.Score> tScores = Scores(gameName);
				return Found(userList
					.Select(u => tScores.Where(s => s.mUserName == u).OrderByDescending(s => s.mValue).FirstOrDefault())
					.Where(s => s != null)
					.OrderByDescending(s => s.mValue));
			});
		}

		static void Answer(App42CallBack pCallBack, Func<Game> pRequest)
		{
			Game tAnswer;
			try
			{
				tAnswer = pRequest();
			}
			catch (Exception e)
			{
				pCallBack.OnException(e);
				return;
			}
			pCallBack.OnSuccess(tAnswer);
		}

		static Game Found(IEnumerable<Game.Score> pScores)
		{
			List<Game.Score> tScores = pScores.ToList();
			if (tScores.Count == 0)
			{
				throw new Exception("No score found");
			}
			return new Game(tScores);
		}

		static IEnumerable<Game.Score> ByUser(string pGameName, string pUserName)
		{
			string tUser = User(pUserName);
			return Scores(pGameName).Where(s => s.mUserName == tUser);
		}

		static List<Game.Score> Scores(string pGameName)
		{
			if (string.IsNullOrEmpty(pGameName))
			{
				throw new Exception("A game name is required");
			}
			List<Game.Score> tScores;
			if (!mScores.TryGetValue(pGameName, out tScores))
			{
				tScores = new List<Game.Score>();
				mScores[pGameName] = tScores;
			}
			return tScores;
		}

		static string User(string pUserName)
		{
			if (string.IsNullOrEmpty(pUserName))
			{
				throw new Exception("A user name is required");
			}
			return pUserName;
		}
	}
}
