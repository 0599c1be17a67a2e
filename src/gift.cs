/*
 * Drives the gift tree on the menu screens. Tapping the tree or calling AutoShake makes it sway
 * for _Time seconds, and if WaitForBonus has signalled WaitCompleted, a gift box is spawned during
 * the first half of the sway. Tapping that box, or calling GenerateGift, opens the GuiGift screen
 * and counts a collected gift. Taps and gift grants are honoured only while the current GUI is the
 * main menu or empty screen and MenuHandler reports isLoadedFb. Shake and gift totals are kept in
 * PlayerPrefs and send achievements through ExternalInterfaceHandler.
 */
using UnityEngine;

public class gift : MonoBehaviour
{
	public WaitForBonus _WaitScript;
	public ScreenManager _screenMag;
	public GameObject	 _GiftBox;
	public GameObject   _GiftParticals;
	public float		 _Time;
	public float		 _Distance;
	public float		 _TreeSpeed;

	private bool 		 mbStartShaking;
	private bool 		 mbGiveGift;
	/// <summary>
	/// Phase fed to Mathf.Cos; it grows by _TreeSpeed on each shaking frame.
	/// </summary>
	private float		 mfCount;
	/// <summary>
	/// Seconds elapsed in the current shake, compared with _Time.
	/// </summary>
	private float		 mfTimeCount;
	private Vector3 	 mvPosition;
	private Vector3 	 mvInitPos;
	private Camera	   	 mcMainCamera;
	private Ray			 rayDown = new Ray( Vector3.zero, Vector3.zero );
	private RaycastHit   hit;
	private GameObject 	 mgGiftBox;
	/// <summary>
	/// True while Ach10 is not stored; only then are tree shakes counted.
	/// </summary>
	private bool 		 mbShakeTreeAchivementCompletes;
	public 	GameObject	_AlaramOn;
	/// <summary>
	/// Box hit by the last GiftBox raycast.
	/// </summary>
	private GameObject	mgTappedBox;
	
	
	void Awake()
	{
		mcMainCamera      			 = Camera.main;	
		mbStartShaking    			 = false;
		mfCount           			 = 0.0f;
		// WaitCompleted only arms mbGiveGift; the box itself is spawned later from Update during a
		// shake.
		_WaitScript._WaitCompleteCallBack += WaitCompleted;
	}
	
	// Use this for initialization
	void Start () 
	{
		mvPosition      			 = transform.position;	
		mvInitPos       			 = transform.position;
		mbShakeTreeAchivementCompletes = !PlayerPrefs.HasKey("Ach10");
	}
	public void WaitCompleted()
	{
		mbGiveGift = true;
	}
	
	/// <summary>
	/// Notifies _BonusDelivered, then spawns a box within 1 unit of the tree in x and y and 0.5
	/// units toward negative z. One random integer in [-100, 100) sets both the sideways force and
	/// the spin about z, with a fixed upward force of 300.
	/// </summary>
	void InstatiateGiftBox()
	{
		if(_WaitScript._BonusDelivered != null)
		{
			_WaitScript._BonusDelivered();		
		}
		
		Vector3 vPosition = new Vector3(Random.Range(transform.position.x - 1.0f,transform.position.x + 1.0f),
										Random.Range(transform.position.y - 1.0f,transform.position.y + 1.0f),
										transform.position.z - 0.5f);
		mgGiftBox	  = Instantiate(_GiftBox,vPosition,transform.rotation) as GameObject;
		float fPlusMinus = Random.Range(-100,100);
		mgGiftBox.rigidbody.AddRelativeForce(fPlusMinus, 300.0f, 0);
		mgGiftBox.rigidbody.angularVelocity = new Vector3(0,0,fPlusMinus);
		mgGiftBox.transform.parent		   = transform.root;
		AddChangeColor(mgGiftBox);
		// Clearing the flag means another WaitCompleted is needed before the next box.
		mbGiveGift        = false;
	}
	// Update is called once per frame
	void Update () 
	{
		if(mbStartShaking)
		{
			mfTimeCount	+= Time.deltaTime;
			// Example: with _Time 4, frames up to 4 seconds sway the tree, and a box can appear
			// only within the first 2 seconds and only if no earlier box still exists.
			if(mfTimeCount <= _Time)
			{		
				if(mfTimeCount <= (_Time/2.0f))
				{
					if(mbGiveGift && mgGiftBox == null)
					{
						InstatiateGiftBox();
					}
				}
				// The phase advances by _TreeSpeed per frame rather than per second.
				mfCount += _TreeSpeed;
				mvPosition = mvInitPos;
	  			// Example: with start x = 2 and _Distance = 0.1, x becomes 2 + cos*0.1, so it
	  			// swings between 1.9 and 2.1.
	  			mvPosition.x += Mathf.Cos(mfCount) * _Distance;
		  		transform.position = mvPosition;
			}
			else
			{
				// Once the time runs out, one shake is counted and the tree and both timers return
				// to their starting state.
				CountTreeShake(1);
				transform.position = mvInitPos;
				mvPosition = mvInitPos;
				mbStartShaking = false;
				mfTimeCount	   = 0.0f;
				mfCount		   = 0.0f;
			}
		
		}
		if(_screenMag.mcurGUIItemsManager.gameObject.name.Contains("GuiMainMenu") || 
		   _screenMag.mcurGUIItemsManager.gameObject.name.Contains("GuiEmpty"))
		{
			if(MenuHandler._instance.isLoadedFb())
			{
				if(Input.GetMouseButtonUp(0))
				{
					// The tree is tested first. A hit on a box also caches it in mgTappedBox.
					if(rayCasting("GiftTree"))
					{
						mbStartShaking = true;
					}
					else if(rayCasting("GiftBox"))
					{
						// Destroy takes effect at the end of the frame, so mgTappedBox's position
						// is still readable when the particles are placed.
						if(mgTappedBox != null)
						{
							_AlaramOn.SetActive(false);
							Destroy(mgTappedBox);
							mgGiftBox  = null;
							Instantiate(_GiftParticals,mgTappedBox.transform.position,transform.rotation);
							_screenMag.LoadScreen("GuiGift");
							CountGift(1);
						}
					}
				}
			}
		}
		
	}
	/// <summary>
	/// Grants a gift under the same screen checks as a tap, without spawning or destroying a box.
	/// </summary>
	public void GenerateGift()
	{
		if(_screenMag.mcurGUIItemsManager.gameObject.name.Contains("GuiMainMenu") || _screenMag.mcurGUIItemsManager.gameObject.name.Contains("GuiEmpty"))
		{
			if(MenuHandler._instance.isLoadedFb())
			{
				_AlaramOn.SetActive(false);
				mgGiftBox  = null;
				mbGiveGift = false;
				_screenMag.LoadScreen("GuiGift");
				CountGift(1);
			}
		}
	}
	public void AutoShake()
	{
		mbStartShaking = true;	
	}
	/// <summary>
	/// Casts from the camera through the pointer for up to 100 units; the result is true only when
	/// the first collider hit has the given tag.
	/// </summary>
	bool rayCasting(string tagName)
	{
		rayDown = mcMainCamera.ScreenPointToRay(Input.mousePosition);
		
		if( Physics.Raycast( rayDown, out hit, 100 ) && hit.collider.tag == tagName )
		{
			if(hit.collider.gameObject.tag == "GiftBox")
			{
				mgTappedBox = hit.collider.gameObject;	
			}
			return true;
		}
		return false;
	}
	
	void AddChangeColor(GameObject tObject)
	{
		// Starts the box fully transparent and fades it to opaque white over 0.8 seconds; the
		// helper object holding the fade is destroyed after the same 0.8 seconds.
		tObject.renderer.material.color = new Color(0,0,0,0);
		GameObject myScaleObject   = new GameObject();
		myScaleObject.name 		 = "Collectable Scale";
		CChangeColorMat tColorAction      = myScaleObject.AddComponent<CChangeColorMat>();
		tColorAction.actionWith(tObject.renderer.material, new Color( 1f, 1f, 1f, 1f), 0.8f);
		tColorAction.runAction();
		
		// set destroy
		Destroy(myScaleObject, 0.8f);
	}
	/// <summary>
	/// GetInt returns 0 when the key is absent. On reaching 200, Ach10 is sent and the flag stops
	/// further counting; Start reads the stored key, so counting also stays off in later sessions.
	/// </summary>
	void CountTreeShake(int tAmount)
	{
		if(mbShakeTreeAchivementCompletes)
		{
			int count = PlayerPrefs.GetInt("treeShakeCount");
			count = count + tAmount;
			PlayerPrefs.SetInt("treeShakeCount",count);
			if(count >= 200)
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"10");
				PlayerPrefs.SetInt("Ach10",1);
				mbShakeTreeAchivementCompletes = false;
			}		
		}
		}
	/// <summary>
	/// Adds to GiftCollected; Ach5 is sent once, at 200 or more.
	/// </summary>
	void CountGift(int tAmount)
	{
		int count = PlayerPrefs.GetInt("GiftCollected");
		count = count + tAmount;
		PlayerPrefs.SetInt("GiftCollected",count);
		if(count >= 200)
		{
			if(!PlayerPrefs.HasKey("Ach5"))
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"5");
				PlayerPrefs.SetInt("Ach5",1);
			}
		}
		// Chained with else, Ach25 is checked only when Ach26 is already stored or the count is
		// below 1000.
		if(count >= 1000 && !PlayerPrefs.HasKey("Ach26"))
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"26");
			PlayerPrefs.SetInt("Ach26",1);
		} else if(count >= 5000 && !PlayerPrefs.HasKey("Ach25"))
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"25");
			PlayerPrefs.SetInt("Ach25",1);
		}
		
	}
}
