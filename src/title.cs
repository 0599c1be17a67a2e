/*
 * Makes the title letters tappable: a tap on a collider tagged Title pushes its rigidbody and,
 * while Ach7 is not stored, records the value from its GetID under a TT key. After each such tap,
 * Check looks for keys TT1 through TT20, and when all of them exist it sends achievement 7 and
 * stops checking.
 */
using UnityEngine;

public class title : MonoBehaviour
{
	private 	RaycastHit hit;
	private		Ray		   rayDown = new Ray( Vector3.zero, Vector3.zero );
	private		bool	   checkAllClicked;
	private 	Camera	   mcMainCamera;
	public	    Transform[] _letters;
	private		Vector3[]   mvletterAngle;
	void Start()
	{
		mvletterAngle = new Vector3[_letters.Length];
		for(int i = 0;i<mvletterAngle.Length;i++)
		{
			mvletterAngle[i] = _letters[i].eulerAngles;
		}
		mcMainCamera      			   = Camera.main;
		checkAllClicked 			   = !PlayerPrefs.HasKey("Ach7");
	}
	
	public void ResetAngleTile()
	{
	}
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetMouseButtonUp(0))
		{
			if(rayCasting())
			{
				Check();
			}
		}
	}
	void Check()
	{
		bool Ispossible = true;
		if(checkAllClicked)
		{
			// Stops at the first missing key; an ID outside 1 to 20 is stored but never checked.
			for(int i =1 ; i<= 20;i++)
			{
				if(!PlayerPrefs.HasKey("TT" + i))
				{
					Ispossible = false;
					break;
				}
			}
		}
		if(Ispossible&& checkAllClicked)
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"7");
			PlayerPrefs.SetInt("Ach7",1);
			checkAllClicked = false;
			Debug.Log("All Clicked");
		}
	}
	bool rayCasting()
	{
		rayDown = mcMainCamera.ScreenPointToRay(Input.mousePosition);
		if( Physics.Raycast( rayDown, out hit, 100 ) && (hit.collider.gameObject.tag == "Title")  )
		{
			// An impulse of 5 along z, applied at the hit point, makes the letter react to the
			// tap.
			hit.rigidbody.AddForceAtPosition(new Vector3(0,0,5),hit.point, ForceMode.Impulse);
			string letterId = hit.collider.gameObject.GetComponent<ID>().GetID().ToString();
			if(checkAllClicked)
			{
				PlayerPrefs.SetInt("TT" + letterId,1);
			}
			return true;
		}
		return false;
	}
}
