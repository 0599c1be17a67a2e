/*
 * Acid power-up that BallManager attaches to a ball after making every block a trigger, so each
 * block the ball passes through is destroyed at once for 900. It shows material 3 and counts ten
 * seconds of Time.deltaTime, then restores material 0, turns block triggers off through LevelMag
 * and removes itself. SetIncressTime restarts the count, and clones inherit the elapsed time.
 */
using UnityEngine;

public class BallAcid : MonoBehaviour {

	private float mfDelayCount = 0.0f;
	public LevelMag _LevelOpener;

	private float mfTotalTime;

	private BallManager _BallMag;

	// Use this for initialization
	private void Start () {
		mfTotalTime = 10.0f;

		_BallMag = gameObject.transform.parent.GetComponent<BallManager>();
		renderer.material =  _BallMag.GetPowerUpTexture (3);
	}
	
	// Update is called once per frame
	private void Update () {
		AcidTimeDelay ();
	}

	private void AcidTimeDelay(){
		mfDelayCount += Time.deltaTime;
		if (mfDelayCount > mfTotalTime) {
			SetAcidBallOff ();
		}
	}

	public void SetLevelMag(LevelMag pObject){
		_LevelOpener = pObject;
	}

	public void SetAcidBallOff(){
		renderer.material =  _BallMag.GetPowerUpTexture (0);
		_LevelOpener.SetAllBlockTrigger (false);
		Destroy (this);
	}

	private void OnTriggerEnter(Collider pCollr){
		if (pCollr.gameObject.tag == "block") {
			pCollr.gameObject.GetComponent<Block>().ImideteDestroyGameObject(900);
		}
	}

	public void SetIncressTime(){
		mfDelayCount = 0;
	}


	public void GetCloneBallFunc(float Count){
		mfDelayCount = Count;
	}

	public void SetCloneBall(GameObject tCloneBall){
		tCloneBall.GetComponent<BallAcid>().GetCloneBallFunc(mfDelayCount);
	}

}
