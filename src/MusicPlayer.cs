using UnityEngine;

//MusicPlayer
//this class enables us to play a number of background music tracks for us
public class MusicPlayer : MonoBehaviour 
{
	//a list of music tracks which we can use.
	public AudioClip[] _BGMusicArray = new AudioClip[0]; 
	/// <summary>
	/// Index i here matches index i in _BGMusicArray. Start rebuilds this table, and
	/// AddNewClipAndPlayIfPossible grows both arrays together.
	/// </summary>
	[HideInInspector] public string[] _ClipNames = new string[0];
	
	//the information regarding the musicplayer
	[HideInInspector] public float _Volume = 1.0f;
	string _StorageName = "BGVolume";
	string _MuteName = "BGVolumeMute";
	[HideInInspector] public bool _Mute = false;
	
	//setting up this component 
	void Start()
	{
		//we first check if there is any stored information
        _Volume = 1.0f;

        if (_StorageName != string.Empty)
        {
            if (PlayerPrefs.HasKey(_StorageName))
            {
                //we retrieve it so that user can have some continuity
                _Volume = PlayerPrefs.GetFloat(_StorageName);
            }
            else
            {
                // The default is written on the first run so that later runs take the HasKey
                // branch.
                PlayerPrefs.SetFloat(_StorageName, _Volume);
            }
        }

        _Mute = false;

        if (_MuteName != string.Empty)
        {
            // Mute is stored as 1 or 0. Any stored value other than 1 reads as unmuted.
            if (PlayerPrefs.HasKey(_MuteName))
            {
                //we retrieve it so that user can have some continuity
                _Mute = PlayerPrefs.GetInt(_MuteName) == 1;
            }
            else
            {
                PlayerPrefs.SetInt(_MuteName, (_Mute) ? 1 : 0);
            }
        }

        //we then update the volume
        GetComponent<AudioSource>().volume = _Volume;

        // Mute only zeroes the source volume. _Volume keeps the chosen level so that unmuting can
        // restore it.
        if (_Mute)
        {
            GetComponent<AudioSource>().volume = 0;
        }

        // Every array slot must hold a clip, since a null slot would throw on .name. Clips added
        // to _BGMusicArray after this point are not found by name.
        _ClipNames = new string[_BGMusicArray.Length];
        for (int i = 0; i < _BGMusicArray.Length; i++)
        {
            _ClipNames[i] = _BGMusicArray[i].name;
        }
	}

    //set and get for the volume
    public float Volume
    {
        get
        {
            return _Volume;
        }
        // The new level is saved even while muted. The source stays at 0 until SetMute(false)
        // applies _Volume.
        set
        {
            _Volume = value;
            GetComponent<AudioSource>().volume = _Volume;

            if (_Mute)
            {
                GetComponent<AudioSource>().volume = 0;
            }

            PlayerPrefs.SetFloat(_StorageName, _Volume);
        }
    }

    public void SetMute(bool pStatus)
    {
        _Mute = pStatus;
        PlayerPrefs.SetInt(_MuteName, (_Mute) ? 1 : 0);
        if (_Mute)
        {
            GetComponent<AudioSource>().volume = 0;
        }
        else
        {
            GetComponent<AudioSource>().volume = _Volume;
        }
    }

    //to play a sound by sound name
    public void PlaySound(string fileName)
    {
        //check if the sound is in our library
        //if it is, we play it

        bool bIsFound = false;
        int iIndex = 0;
        // There is no break, so if two entries share a name the last one wins.
        for (int i = 0; i < _ClipNames.Length; i++)
        {
            if (_ClipNames[i] == fileName)
            {
                bIsFound = true;
                iIndex = i;
            }
        }

        if (bIsFound)
        {
            GetComponent<AudioSource>().clip = _BGMusicArray[iIndex];
            GetComponent<AudioSource>().Play();
        }
        else
        {
            // An unknown name is treated as a path under a Resources folder and loaded on demand.
            AddNewClipAndPlayIfPossible(fileName, true);
        }

    }

    //method to add new clips in to the array
    void AddNewClipAndPlayIfPossible(string pClipName, bool pPlay)
    {
        // Any exception is swallowed, so a failed load just drops the request.
        try
        {
            AudioClip ptClip = Resources.Load(pClipName) as AudioClip;

            if (ptClip != null)
            {

                //we found it!
                //fittingly add it to the end of the array

                AudioClip[] tpPrevAudioClipArray = _BGMusicArray;

                // Both arrays grow by one per loaded clip, and the new clip is always last. For
                // example, with 3 clips the new one lands at index 3 of a 4-slot array.
                _BGMusicArray = new AudioClip[tpPrevAudioClipArray.Length + 1];

                //copy the previous ones
                for (int i = 0; i < tpPrevAudioClipArray.Length; i++)
                {
                    _BGMusicArray[i] = tpPrevAudioClipArray[i];
                }

                _BGMusicArray[tpPrevAudioClipArray.Length] = ptClip; //it would be the las one in the array


                string[] tpPrevClipName = _ClipNames;

                _ClipNames = new string[tpPrevClipName.Length + 1];

                //copy the previous ones
                for (int i = 0; i < tpPrevClipName.Length; i++)
                {
                    _ClipNames[i] = tpPrevClipName[i];
                }

                // The requested path is stored rather than clip.name, so a later PlaySound with
                // the same string matches without loading again.
                _ClipNames[tpPrevClipName.Length] = pClipName; //it would be the las one in the array


                //we play the sound 
                //if required

                Stop();
                GetComponent<AudioSource>().clip = _BGMusicArray[tpPrevAudioClipArray.Length];
                GetComponent<AudioSource>().Play();



            }
            else
            {
                //we cant find it
                //silently ignore the request.
            }
        }
        catch { }
    }


    //pause the sound (if playing)
    public void Pause()
    {
        GetComponent<AudioSource>().Pause();
    }

    //resume the sound (if paused)
    public void Resume()
    {
        GetComponent<AudioSource>().Play();
    }

    //stop the sound (if playing/paused)
    public void Stop()
    {
        GetComponent<AudioSource>().Stop();
    }

    //adjust the bgmusic according to game state
    bool mbSlowDown;

    public void OnSlowDown(bool pState)
    {

        if (pState)
        {
            GetComponent<AudioSource>().pitch = 0.5f;
        }
        else
        {
            GetComponent<AudioSource>().pitch = 1f;
        }
        mbSlowDown = pState;

    }

    /// <summary>
    /// Pitch returns to normal while paused, but mbSlowDown is kept so that GameResumed can restore
    /// 0.5.
    /// </summary>
    public void GamePaused()
    {
        GetComponent<AudioSource>().pitch = 1;
    }

    public void GameResumed()
    {
        if (mbSlowDown)
        {
            GetComponent<AudioSource>().pitch = 0.5f;
        }
        else
        {
            GetComponent<AudioSource>().pitch = 1;
        }
    }
}
