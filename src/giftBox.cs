/*
 * Makes a gift box pulse from the start: two colour fades on its own material, to white and then
 * to grey over 0.5 seconds each, run in sequence, and that sequence is wrapped in a repeat with
 * count -1.
 */
using UnityEngine;

public class giftBox : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
		
		CChangeColorMat fadeToWhite 					  = gameObject.AddComponent<CChangeColorMat>();
		fadeToWhite.actionWith(gameObject.renderer.material, new Color( 1f, 1f, 1f, 1f ), 0.5f);
		
		CChangeColorMat fadeToGrey 					  = gameObject.AddComponent<CChangeColorMat>();
		fadeToGrey.actionWith(gameObject.renderer.material, new Color( 0.6f, 0.6f, 0.6f, 1f ), 0.5f);
		
		CSequence tSequence 							  = gameObject.AddComponent<CSequence>();
		tSequence.actionWithActions(new CAction[] { fadeToWhite, fadeToGrey });
		
		CRepeat pulseForever							  = gameObject.AddComponent<CRepeat>();
		pulseForever.actionWithAction(tSequence, -1);
		pulseForever.runAction();	
		
		
	}
}
