using UnityEngine;

/// <summary>
/// Falling fire hazard. The first true flag in _FireType picks the pattern: 0 falls straight, 1
/// aims at the paddle, 2 aims and weaves, 3 drifts while carrying the drops in isForFourthType.
/// </summary>
public class FireDrop : MonoBehaviour {

	public float _Speed = 0;						//The speed of the fire drop
	public bool[] _FireType = new bool[4];			//The fire type to be choose from
	public Transform[] isForFourthType = null;		//The array of firedrop
	

	/// <summary>
	/// World position of the screen's top-right corner. Drops whose y goes below minus this y are
	/// destroyed.
	/// </summary>
	private Vector2 mvScreenSize = Vector2.zero;	//stores the screen size
	private Vector3 mvAssingFire = Vector3.zero;	//sets the fire drop
	private Vector3 mvInitDir = Vector3.zero;		//initial direction of the firedrop

	private float mfSinWaveCount = 0;				//angle counter for the wave movement


	void Awake() {
		//Get the Screen Size
		mvScreenSize = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height));
	}
	
	/// <summary>
	/// Flags are checked in index order, so if several are set only the first true one decides the
	/// direction.
	/// </summary>
	public void StartFire( Vector3 pPos) {
		//set the fire drop parent to the static fire pattern
		transform.parent = transform.root.GetComponent<LevelMag>().GetStaticPatten();
		

		//Activate the fire drop game object
		gameObject.SetActive (true);
		//sets the position of the fire drop
		transform.position = pPos;

		//set the direction of the drop when the fire type is 1 
		if (_FireType[0]) {
			mvAssingFire.y = -1;
		} else if (_FireType[1] || _FireType[2]) {
			//set the direction of the drop when the fire type is 2 and 3
			mvAssingFire = (transform.root.GetComponent<LevelMag>().GetPaddlePos() - pPos).normalized;
			// The aimed direction is kept separately so the wave in Update adds its offset to a
			// fixed base instead of building on the last frame's x.
			mvInitDir = mvAssingFire;
		} else if (_FireType[3]) {
			//set the direction of the drop when the fire type is 4 
			mvAssingFire.y = -1;
			// Every extra drop starts at this drop's spawn point and is parented to the static
			// pattern, not to this drop, so each one moves on its own.
			for( int i = 0; i < isForFourthType.Length; i++) {
				isForFourthType[i].gameObject.SetActive(true);
				//set the parent to the static fire pattern
				isForFourthType[i].parent = transform.root.GetComponent<LevelMag>().GetStaticPatten();
				//set the position of the drop
				isForFourthType[i].position = pPos;
			}
		}
		
	}
	
	void Update () {
		// Type 2 is tested before type 3 and before types 0 and 1, matching the order in
		// StartFire.
		if( _FireType[2])
		{
			//Increment the counter value
			mfSinWaveCount += 3;

			//set the x position of the fire drop in a cosine curve to left and right
			//by calulating the cosine value of counter
			float c = Mathf.Cos( mfSinWaveCount * Mathf.Deg2Rad);
			// The counter grows 3 degrees per frame, not per second, so one full swing takes 120
			// frames. The x component ranges from the aimed x minus 1 to plus 1.
			mvAssingFire.x = mvInitDir.x + c;

			//move the fire drop at the set direction and set speed
			transform.Translate( mvAssingFire * (_Speed * Time.deltaTime));
		}
		else if( _FireType[3])
		{
			//move the firedrop to the left direction
			mvAssingFire.x = -0.2f;
			// Only the first extra drop moves with x -0.2. After it x is zeroed, so the rest fall
			// straight down. This drop then drifts with x 0.2.
			for( int i = 0; i < isForFourthType.Length; i++) {
				//move the firedrops at this array to left 
				isForFourthType[i].Translate( mvAssingFire * (_Speed * Time.deltaTime));
				//set the x position 0.0 for the others
				mvAssingFire.x = 0.0f;
					
				// An extra drop that passes the bottom is destroyed; it falls as fast as this drop,
				// which its own check below destroys in the same frame.
				if( isForFourthType[i].position.y < -mvScreenSize.y)
				{
					//when the drop passed the screen destroy it
					Destroy(isForFourthType[i].gameObject);
				}
			}
			//set the direction to the right
			mvAssingFire.x = 0.2f;
			//move the drop to the left and right
			transform.Translate( mvAssingFire * (_Speed * Time.deltaTime));
		}
		else if( _FireType[0] || _FireType[1])
		{
			//move the fire drop at the set direction and set speed
			transform.Translate( mvAssingFire * (_Speed * Time.deltaTime));
		}

		// Destroy runs after this frame's move and takes effect at the end of the frame.
		if( transform.position.y < -mvScreenSize.y)
		{
			//when the drop passed the screen destroy it
			Destroy(gameObject);
		}
	}
}
