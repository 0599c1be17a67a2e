/*
 * Cycles a GUITexture through an array of textures, one per delay, using a repeating
 * wait-then-callback action; left and right clicks pause and resume it.
 */
using UnityEngine;

public class GUIAnimationImage : GUIItem {
    private GameObject tAnimationObj;
    public Texture2D[] _AnimationTextures;
    public float _DelayBWFrames;

    private CAction _Action;
    GUITexture mTexture;
    int mIndex = 0;

    void Start ()
    {
        // Cached before DoAnimation because every frame callback writes to it.
        mTexture = GetComponent<GUITexture>();
        meGUIItemType = eGUI_ITEM_TYPE.Image;
        DoAnimation();
    }

    void DoAnimation(){
        CDelayTime wait = gameObject.AddComponent<CDelayTime>();
        wait.actionWithDuration(_DelayBWFrames);
        CCallFunc loadSprite = gameObject.AddComponent<CCallFunc>();
        loadSprite.actionWithCallBack(LoadNextFrame);
        CSequence sequence = gameObject.AddComponent<CSequence>();
        sequence.actionWithActions(wait, loadSprite);
        CRepeat repeat = gameObject.AddComponent<CRepeat>();
        // Each pass waits _DelayBWFrames then calls LoadNextFrame.
        repeat.actionWithAction(sequence, -1);
        repeat.runAction();

        _Action = repeat;
    }

    void Update()
    {
        if(Input.GetMouseButtonDown(0)){
            _Action.pauseAction();
        }
        if (Input.GetMouseButtonDown(1))
        {
            _Action.resumeAction();
        }
    }

    void LoadNextFrame(){
        if (_AnimationTextures.Length > 0 && mIndex < _AnimationTextures.Length)
        {
            mTexture.texture = _AnimationTextures[mIndex];
            mIndex++;
            // Wraps the index: with 3 textures it runs 0, 1, 2, 0; an empty array skips the step,
            // avoiding modulo by zero.
            mIndex %= _AnimationTextures.Length;
        }
    }
}
