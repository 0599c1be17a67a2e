using UnityEngine;

//SoundPlayer
public class SoundPlayer : MonoBehaviour 
{
	//buffer to store audio file
	public AudioClip[] _ArrayClips = new AudioClip[0]; 
	/// <summary>
	/// Index i here matches index i in _ArrayClips. Start rebuilds this table and
	/// AddNewClipAndPlayIfPossible grows both arrays together.
	/// </summary>
	[HideInInspector] public string[] _ClipNames = new string[0];
	
	//information regarding the soundplayer
	[HideInInspector] public float _Volume = 1.0f;
	string _StorageName = "SFXVolume";
	string _MuteName = "SFXVolumeMute";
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

        // Mute only zeroes the source volume, and _Volume keeps the level for unmuting.
        if (_Mute)
        {
            GetComponent<AudioSource>().volume = 0;
        }





        // Every slot must hold a clip, because a null slot would throw on .name.
        _ClipNames = new string[_ArrayClips.Length];
        for (int i = 0; i < _ArrayClips.Length; i++)
        {
            _ClipNames[i] = _ArrayClips[i].name;
        }
	}
	
	//set and get for the volume

    public float Volume
    {
        get
        {
            return _Volume;
        }
        // The level is saved even while muted. The source stays at 0 until SetMute(false).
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
        // There is no break, so a duplicate name resolves to the last match.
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
            // PlayOneShot lets effects overlap and leaves the source's clip unchanged, so no Stop
            // is needed first.
            GetComponent<AudioSource>().PlayOneShot(_ArrayClips[iIndex]);
        }
        else
        {
            // A name that is not in the table is loaded from Resources by path.
            AddNewClipAndPlayIfPossible(fileName, true);
        }
    }

    //method to add new clips in to the array
    void AddNewClipAndPlayIfPossible(string pClipName, bool pPlay)
    {
        // Exceptions are swallowed, and the request is then dropped.
        try
        {
            AudioClip ptClip = Resources.Load(pClipName) as AudioClip;

            if (ptClip != null)
            {

                //we found it!
                //fittingly add it to the end of the array

                AudioClip[] tpPrevAudioClipArray = _ArrayClips;

                // Both arrays grow by one, and the new clip always sits at the old length.
                _ArrayClips = new AudioClip[tpPrevAudioClipArray.Length + 1];

                //copy the previous ones
                for (int i = 0; i < tpPrevAudioClipArray.Length; i++)
                {
                    _ArrayClips[i] = tpPrevAudioClipArray[i];
                }

                _ArrayClips[tpPrevAudioClipArray.Length] = ptClip; //it would be the las one in the array


                string[] tpPrevClipName = _ClipNames;

                _ClipNames = new string[tpPrevClipName.Length + 1];

                //copy the previous ones
                for (int i = 0; i < tpPrevClipName.Length; i++)
                {
                    _ClipNames[i] = tpPrevClipName[i];
                }

                // The requested path is stored rather than clip.name, so the same string matches
                // next time without reloading.
                _ClipNames[tpPrevClipName.Length] = pClipName; //it would be the las one in the array


                //we play the sound 
                //if required
                GetComponent<AudioSource>().PlayOneShot(_ArrayClips[tpPrevAudioClipArray.Length]);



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
        // Play restarts the source's assigned clip. One-shot effects already cut by Pause are not
        // resumed by this.
        GetComponent<AudioSource>().Play();
    }

    //stop the sound (if playing/paused)
    public void Stop()
    {
        GetComponent<AudioSource>().Stop();
    }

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
    /// Pitch is reset while paused, but mbSlowDown is kept so that GameResumed can restore 0.5.
    /// </summary>
    public void GamePaused()
    {
        GetComponent<AudioSource>().pitch = 1f;
    }

    public void GameResumed()
    {
        if (mbSlowDown)
        {
            GetComponent<AudioSource>().pitch = 0.5f;
        }
        else
        {
            GetComponent<AudioSource>().pitch = 1f;
        }
    }
}
