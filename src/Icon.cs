/*
 * Shows one level button's state from PlayerPrefs. The label shows _Id, and the lock, stars and
 * cherry follow the saved level status and star count. Start and refreshIcon load state the same
 * way. UnlockThisLevel saves an unlock and shows it at once. isIconActive tells ButtonHandler
 * whether a tap may open the level.
 */
using UnityEngine;

public class Icon : MonoBehaviour {
	
	public int _Id;
	public GameObject _Text;
	public GameObject _TextShadow;
	public GameObject _Lock;
	public GameObject _Cherry;
	public GameObject _Shine;
	private int miStatus;
	private int miStarStatus;
	public GameObject[] _Star = new GameObject[3];
	public Material _UnlockStarMat;
	
	// Use this for initialization
	void Start ()
	{
		_Text.GetComponent<TextMesh>().text = (_Id).ToString();
		_TextShadow.GetComponent<TextMesh>().text = (_Id).ToString();
		
		
		// PlayerPrefs.GetInt gives 0 for a missing key.
		miStatus = PlayerPrefs.GetInt("levelStatus"+_Id);
		if(_Id <= 3)
		{
			miStatus = (int)eLevelStatus.UNLOCKED;
		}
		// Only LOCKED shows the lock. Any other stored value shows the level as open, though
		// isIconActive is true only for UNLOCKED.
		if(miStatus == (int)eLevelStatus.LOCKED)
		{
			SetStatusIcons(1,0);
		}
		else
		{
			miStarStatus = PlayerPrefs.GetInt("StarCount"+_Id);
			SetStatusIcons(0,1);
		}
	}
	
	public void refreshIcon()
	{
		_Text.GetComponent<TextMesh>().text = (_Id).ToString();
		_TextShadow.GetComponent<TextMesh>().text = (_Id).ToString();
		
		miStatus = PlayerPrefs.GetInt("levelStatus"+_Id);
		// As in Start, levels 1 to 3 always count as open even with no saved status.
		if(_Id <= 3)
		{
			miStatus = (int)eLevelStatus.UNLOCKED;
		}
		if(miStatus == (int)eLevelStatus.LOCKED)
		{
			SetStatusIcons(1,0);
		}
		else
		{
			miStarStatus = PlayerPrefs.GetInt("StarCount"+_Id);
			SetStatusIcons(0,1);
		}
	}
	
	public TextMesh textFromIcon()
	{
		if(_Text != null)
		{
			return(_Text.GetComponent<TextMesh>());
		}
		return null;
	}
	
	
	private void SetStatusIcons(int tForLock , int tForText) 
	{
		if(tForLock == 0)
		{
			_Lock.SetActive(false);
		}
		else
		{
			_Lock.SetActive(true);
		}
		
		if (tForText == 0) 
		{
			_Text.SetActive(false);
			_Cherry.SetActive(false);
			for (int i = 0; i < _Star.Length; i++) 
			{
				_Star[i].SetActive(false);
			}
		}
		else
		{
			for (int i = 0; i < _Star.Length; i++) 
			{
				_Star[i].SetActive(true);
			}
			
			_Text.SetActive(true);
			if(miStarStatus == 3)
			{
				_Cherry.SetActive(true);
			}
			// Stars up to miStarStatus get the unlocked material. With 2 stars, stars 0 and 1
			// change and star 2 keeps its own material. The cherry shows only at 3 stars.
			for (int i = 0; i < _Star.Length; i++) 
			{
				if(((i+1) <= miStarStatus))
				{
					_Star[i].GetComponent<Renderer>().material = _UnlockStarMat;
				}
			}
		}
	}
	
	public void UnlockThisLevel()
	{
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "UnlockedInbetweenlevel_LevelNumber"+_Id, null);
		
		miStarStatus = PlayerPrefs.GetInt("StarCount"+_Id);
		PlayerPrefs.SetInt("levelStatus"+_Id,(int)eLevelStatus.UNLOCKED);
		SetStatusIcons(0,1);
		// Setting miStatus here lets isIconActive return true without another refresh.
		miStatus = (int)eLevelStatus.UNLOCKED;
	}
	
	public int GetId()
	{
		return _Id;
	}
	
	public void SetId(int pId)
	{
		_Id = pId;
	}
	
	public bool isIconActive()
	{
		if(miStatus == (int)eLevelStatus.UNLOCKED)
		{
			return true;
		}
		return false;
	}
}
