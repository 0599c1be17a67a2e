using UnityEngine;

//to call sound through any script
//first create the sound
//call : SoundManager.Instance.PlaySFX(sound name in prefab);

//to call music through any script
//first create the music
//call : SoundManager.Instance.PlayBGMusic(name of music);

//allows us to call sound anywhere we want automatically
//a class interface for the sound manager
public class SoundManager
{
	
	//all field set here
	private static SoundManagerImplementation mInstance = null;

    // This is lazy initialized singleton
    public static SoundManagerImplementation Instance
    {

        // The first access creates a new GameObject holding the implementation. AddComponent runs
        // its Awake at once, so the players are looked up before this getter returns.
        get
        {
            //if instance of this object doesnt exists
            if (mInstance == null)
            {
                //intialize this very object as normal gameobject
                GameObject tSoundMgrObj = new GameObject();

                //abit trivial, but name this object
                tSoundMgrObj.name = "SoundManagerImplementation";

                //add this very class as a component
                mInstance = tSoundMgrObj.AddComponent<SoundManagerImplementation>();

                // Add destroy callback manually because MonoBehavior can't have
                // static member constructor.
                mInstance._DestroyCallBack = OnDestroyCallBack;

            }

            return mInstance;
        }
    }

    /// <summary>
    /// Clears the static reference when the component is destroyed, so the next access builds a
    /// fresh instance instead of returning a destroyed one.
    /// </summary>
    static void OnDestroyCallBack()
    {
        mInstance = null;
    }
}
