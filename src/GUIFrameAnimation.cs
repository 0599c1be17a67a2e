/*
 * Cycles a GUITexture through _AnimationTextures by building, on a helper GameObject, an action
 * that waits _DelayBWFrames and then advances one frame, repeated by CRepeat. The helper is
 * destroyed before each rebuild and when this item is destroyed, and OnPause and OnResume pause
 * and resume that repeat.
 */
using UnityEngine;

public class GUIFrameAnimation : GUIItem 
{
	public Texture2D[]	_AnimationTextures;
	public float 		_DelayBWFrames = 0.02f;

	private GameObject tAnimationObj;
	private CAction    mAction;
	private GameObject mAnimationObject;
	private GUITexture mTexture;
	private int mIndex = 0;
	// Use this for initialization
	void Start () {
		meGUIItemType = eGUI_ITEM_TYPE.AnimatingImage;
		mTexture = GetComponent<GUITexture>();
		DoAnimation();
	}
	
	/// <summary>
	/// Clearing the old helper first means a rerun never leaves two repeating actions advancing
	/// frames at once.
	/// </summary>
	void DoAnimation () {
		StopAllActions();

		mAnimationObject = new GameObject();
		mAnimationObject.name = "FrameAnimation";
		
		CDelayTime delay = mAnimationObject.AddComponent<CDelayTime>();
		delay.actionWithDuration(_DelayBWFrames);
		
		CCallFunc func = mAnimationObject.AddComponent<CCallFunc>();
		func.actionWithCallBack(LoadNextFrame);
		
		CSequence seq = mAnimationObject.AddComponent<CSequence>();
		seq.actionWithActions(delay,func);
		
		CRepeat repeat = mAnimationObject.AddComponent<CRepeat>();
		repeat.actionWithAction(seq,-1);
		repeat.runAction();
		
		mAction = repeat;
	}
	
	void OnPause()
	{
		if( mAction!= null)
			mAction.pauseAction();
	}
	
	void OnResume()
	{
		if( mAction!= null)
			mAction.resumeAction();
	}
	
	void LoadNextFrame()
	{
		if( (_AnimationTextures.Length>0) && mIndex < _AnimationTextures.Length )
		{
			mTexture.texture = _AnimationTextures[mIndex];
			mIndex++;
			// The index wraps back to the first frame, so with 3 textures it runs 0, 1, 2, 0, 1
			// and so on.
			mIndex %= _AnimationTextures.Length;
		}
	}
	
	void StopAllActions()
	{
		if( mAnimationObject!=null)
		{
			Destroy(mAnimationObject);
			mAnimationObject = null;
		}
	}
	
	void OnDestroy()
	{
		StopAllActions();
	}
}
