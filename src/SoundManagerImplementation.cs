using UnityEngine;

/// <summary>
/// Forwards calls to the MusicPlayer on "MusicBox" and the SoundPlayer on "SoundFXBox".
/// </summary>
public class SoundManagerImplementation : MonoBehaviour
{
	
	[HideInInspector]
	public SoundPlayer mSoundFXPlayer = null;
    
    [HideInInspector]
	public MusicPlayer mBGMusicPlayer = null;
	
	// Awake :called before start
	//initializing the codes here
	void Awake()
	{
    	//find the gameobject according to its soundbox name
		GameObject ptGameObject = GameObject.Find("MusicBox");
		
		//if we found the gameobject
		if (ptGameObject != null)
			//get the musicplayer component attached to it
		{
            // GameObject.Find sees only active objects and runs only in Awake. A box that is
            // missing at that moment leaves its reference null for the lifetime of this object.
            mBGMusicPlayer = ptGameObject.GetComponent<MusicPlayer>();
		}
		
		ptGameObject = GameObject.Find("SoundFXBox");
		
		if (ptGameObject != null)
		//soundplayer 
		{
            mSoundFXPlayer = ptGameObject.GetComponent<SoundPlayer>();
		}
	}
	
    //if it is sound FX
    public void PlaySFX(string pString)
	{
		// If the player was not found, the request is dropped without notice.
		if (mSoundFXPlayer!=null)
			mSoundFXPlayer.PlaySound(pString);
			
		else
		{
			
		}
		
	}
	
	//if it is bgmusic
	public void PlayBGMusic(string pString)
	{
		
		if (mBGMusicPlayer!=null)
			mBGMusicPlayer.PlaySound(pString);
			
		else
		{
			
		}

	}
	
	public void OnPause()
	{
		if (mSoundFXPlayer != null)
            mSoundFXPlayer.Pause();
		
		if (mBGMusicPlayer != null)
		   	 mBGMusicPlayer.Pause();
	}
	
	public void OnResume()
	{
		if (mSoundFXPlayer != null)
            mSoundFXPlayer.Resume();
			
		if (mBGMusicPlayer != null)
           mBGMusicPlayer.Resume();
	}

    /// <summary>
    /// As in pause, resume and stop, a player that was not found is skipped.
    /// </summary>
    public void OnSlowDown(bool pState)
    {
        if (mBGMusicPlayer != null)
            mBGMusicPlayer.OnSlowDown(pState);

        if (mSoundFXPlayer != null)
            mSoundFXPlayer.OnSlowDown(pState);
    }

    public void OnStop()
    {
        if (mSoundFXPlayer != null)
            mSoundFXPlayer.Stop();

        if (mBGMusicPlayer != null)
            mBGMusicPlayer.Stop();
    }

    public void GamePaused()
    {
        if (mBGMusicPlayer != null)
            mBGMusicPlayer.GamePaused();

        if (mSoundFXPlayer != null)
            mSoundFXPlayer.GamePaused();
    }

    public void GameResumed()
    {
        if (mBGMusicPlayer != null)
            mBGMusicPlayer.GameResumed();

        if (mSoundFXPlayer != null)
            mSoundFXPlayer.GameResumed();
    }

    public delegate void DestroyCallBack();
    public DestroyCallBack _DestroyCallBack;

    /// <summary>
    /// Lets SoundManager drop its static reference.
    /// </summary>
    void OnDestroy()
    {
        if (_DestroyCallBack != null)
        {
            _DestroyCallBack();
        }
    }

}
