using System.Collections.Generic;
using UnityEngine;

//to control the scrolling and moving of screens
public class CPageView : MonoBehaviour
{
    //to facilitate communications
    public delegate void PagingCallBack(int pPageNumber);

    public PagingCallBack _PagingCallBack;

    //mask data
    public Transform _CameraTransform; //camera of the game
    public Maskdata[] _MaskData; //mask data of the two side of the screen
    public Rect _Bounds = new Rect(0, 0, 0, 0); //size

    //scrolling details
    public eScrollType _ScrollType = eScrollType.ScorllVertical; //the type of scrolling
    /// <summary>
    /// This is world units of camera travel per pixel of drag. For example, 100 px times 0.02 gives
    /// 2 units.
    /// </summary>
    public float _Sensitivity = 0.02f; //sensitivity adjustments
    /// <summary>
    /// Nothing in the game writes this value. At 0, only the screen-height test decides vertical paging.
    /// </summary>
    public float tfDisplacementDiff = 0;
    public ScreenManager _ScreenMag; //the manager in control of the screen

    //two axis of scrolling
    public bool _InvertContol = false; //bool to indicate inverting the control. 

    //speed and size
    public float _ScrollSpeed = 5.0f; //speed of scrolling
    public float _PageSize = 5.0f; //size of 1 page
    public int _NumPages = 1; //number of pages

    //contro byte
    protected int mCurPageNumber = 1;
    /// <summary>
    /// The glide stops once the camera is within this many units of the target.
    /// </summary>
    protected float mfMinDiffPos = 0.05f;
    //positioning
    protected Vector3 tvPositionDiff = new Vector3(0, 0, 0);
    protected Vector3 tvClickMovePosition = new Vector3(0, 0, 0);
    protected Vector3 tvClickBasePosition = new Vector3(0, 0, 0);
    public Vector3 tvClickDisplacement = new Vector3(0, 0, 0);
    protected Vector3 mvGameObjectInitialPosition = new Vector3();
    protected Vector3 mvClickBasePosition = new Vector3();
    protected Vector3 mvClickMovePosition = new Vector3();
    protected Vector3 mvTargetPosition = new Vector3();
    protected bool mbMouseActive = false;
    protected bool mbInputDisabled = false;
    //state of the screen (moving,move complete, moving)
    protected eScrollState meState = eScrollState.Scorll_Settled;
    //masking the current four screen
    protected List<GameObject> _MaskArray = new List<GameObject>();



    //Awake: called before start
    //calls the mask data onto the screen 
    void Awake()
    {
        // Requires a camera tagged MainCamera at Awake. Its position at that moment becomes the
        // origin restored by OnEnable.
        _CameraTransform = Camera.main.transform;
        mvGameObjectInitialPosition = _CameraTransform.position;
        Init();
    }

    //enable: initialize the screen (position its current location)
    void OnEnable()
    {
        if (_CameraTransform != null)
        {

            mbMouseActive = false;
            // Every enable returns to page 1. On the first enable _PagingCallBack is usually still
            // null, because CPagingIndicator hooks it in Start.
            meState = eScrollState.Scorll_Selected;
            mCurPageNumber = 1;

            _CameraTransform.position = mvGameObjectInitialPosition;

            if (_PagingCallBack != null)
            {
                _PagingCallBack(mCurPageNumber);
            }

            SetPageTargetPosition();

        }
    }
    public void Init()
    {
        //create the masks
        for (int i = 0; i < _MaskData.Length; i++)
        {

            Maskdata tlMD = _MaskData[i];//retrieve save copy of data
            // Masks are placed at world positions with no parent, so they do not move with the
            // camera.
            GameObject tpMask = Instantiate(tlMD._MaskPrefab, tlMD._MaskRelativePosition, tlMD._MaskPrefab.transform.rotation) as GameObject; //create mask from prefab
            _MaskArray.Add(tpMask);


        }

        // At least one page is kept. The bounds width spans (pages - 1) * page size, so 4 pages of
        // 5 gives 15.
        if (_NumPages < 1)
            _NumPages = 1;

        mCurPageNumber = 1;

        //bounds of movement
        _Bounds = new Rect(_Bounds.x, _Bounds.y, (_NumPages - 1) * _PageSize, 0);


    }

    void OnDestroy()
    {
    }



    //update control here
    void Update()
    {
        if (_CameraTransform == null) return;

		
		// While the current GUI manager's object name contains one of these, both input and the
		// camera glide are suspended.
		if(!_ScreenMag.mcurGUIItemsManager.gameObject.name.Contains("GUIUnlockPerLevel") && !_ScreenMag.mcurGUIItemsManager.gameObject.name.Contains("GuiAreusure") && !_ScreenMag.mcurGUIItemsManager.gameObject.name.Contains("GuiStore"))
		{
	        // An arrow key takes precedence over the mouse in the same frame.
	        if (Input.GetKeyDown(KeyCode.RightArrow)) //use the right key to move the scr
	            PageNext(); //in the direction of right
	        else if (Input.GetKeyDown(KeyCode.LeftArrow))//use the left key to move the scr
	            PagePrevious();//in the direction of left
	        else
	            HandleMouseInput();//otherwise we handle the mouse input

	        moveTowardsTargetPosition();
		}
		


    }

    //using of mouse to move the screen.
    void HandleMouseInput()
    {

        if (Input.GetMouseButtonDown(0) && !mbInputDisabled)
        {

            if (!mbMouseActive)
            {

                mbMouseActive = true;
                tvClickDisplacement = Vector3.zero;
                // The off-axis component is zeroed so that only the scroll axis contributes to the
                // drag.
                tvClickBasePosition = Input.mousePosition;
                tvClickMovePosition = tvClickBasePosition;

                if (_ScrollType == eScrollType.ScorllVertical)
                {
                    tvClickBasePosition.x = 0;

                }
                else if (_ScrollType == eScrollType.ScorllHorizontal)
                {
                    tvClickBasePosition.y = 0;

                }

                meState = eScrollState.Scorll_Selected;
                tvClickBasePosition.z = 0;
                // The camera position at the press becomes the drag origin.
                mvGameObjectInitialPosition = _CameraTransform.position;
            }

        }
        else if (Input.GetMouseButtonUp(0) && mbMouseActive)
        {

            mbMouseActive = false;
            // Displacement is base minus current, in pixels. Dragging left gives a positive x and
            // therefore the next page. For example, pressing at x 800 and releasing at 500 on a
            // 1280-wide screen gives 300 > 256.
            tvClickDisplacement = tvClickBasePosition - tvClickMovePosition;

            if (_ScrollType == eScrollType.ScorllHorizontal)
            {

                if (tvClickDisplacement.x > 0.2f * Screen.width)//if the movement passes 20% of the screen
                {
                    PageNext();
                    //Next page
                }
                else if (tvClickDisplacement.x < -0.2f * Screen.width)
                {
                    PagePrevious();
                    //Previous page  if the movement moves -20% of the screen movemnet is done
                }

            }
            else if (_ScrollType == eScrollType.ScorllVertical)
            {


                // tvClickDisplacement is in pixels, so as in the horizontal mode the movement has to
                // pass 20% of the screen.
                if (tfDisplacementDiff > _Sensitivity * Screen.height || tvClickDisplacement.y > 0.2f * Screen.height)
                {

                    PageNext();
                    //Next page
                }
                else if (tfDisplacementDiff < -1 * _Sensitivity * Screen.height || tvClickDisplacement.y < -0.2f * Screen.height)
                {
                    PagePrevious();
                    //Previous page
                }
            }

        }
        else
            if (Input.GetMouseButton(0) && mbMouseActive)
            {
                int tiInvertControlValue = 1;
                if (_InvertContol)//control to invert the mouse control
                {
                    tiInvertControlValue = -1;
                }


                tvClickMovePosition = Input.mousePosition;

                if (_ScrollType == eScrollType.ScorllVertical)
                {
                    tvClickMovePosition.x = 0;
                }
                else if (_ScrollType == eScrollType.ScorllHorizontal)
                {
                    tvClickMovePosition.y = 0;
                }

                // Matches z so that the difference has no z component.
                tvClickMovePosition.z = tvClickBasePosition.z;



                // While held, the camera follows the pointer directly. Inversion flips the
                // direction.
                _CameraTransform.position = mvGameObjectInitialPosition + tiInvertControlValue * _Sensitivity * (tvClickBasePosition - tvClickMovePosition);


            }

    }

    //method to handle the movement of the objects 
    void moveTowardsTargetPosition()
    {
        // Gliding happens only after release. While dragging, HandleMouseInput places the camera.
        if (meState != eScrollState.Scorll_Settled && !mbMouseActive)
        {

            Vector3 tvCurrentPos = _CameraTransform.position;
            tvPositionDiff.Set(mvTargetPosition.x - tvCurrentPos.x, mvTargetPosition.y - tvCurrentPos.y, 0);

            if (tvPositionDiff.magnitude > mfMinDiffPos)
            {
                // Each frame the camera moves a share of the remaining distance. For example, a
                // gap of 5, speed 5 and dt 0.016 moves 0.4 units.
                _CameraTransform.Translate(tvPositionDiff * Time.deltaTime * _ScrollSpeed);
            }
            //settles when it comes within the boundaries
            else
            {
                meState = eScrollState.Scorll_Settled;
            }
        }

    }
    void PageNext()
    {

        // The page is clamped to 1.._NumPages. The callback still fires when the page did not
        // change.
        if (mCurPageNumber < _NumPages)
            mCurPageNumber++;



        if (_PagingCallBack != null)
        {
            _PagingCallBack(mCurPageNumber);
        }
        SetPageTargetPosition();

    }

    void PagePrevious()
    {

        if (mCurPageNumber > 1)
            mCurPageNumber--;

        if (_PagingCallBack != null)
        {
            _PagingCallBack(mCurPageNumber);
        }

        SetPageTargetPosition();

    }

    void SetPageTargetPosition()
    {
        if (_ScrollType == eScrollType.ScorllHorizontal)
        {
            // Targets are absolute coordinates from the _Bounds origin, not offsets from the
            // camera start. For example, page 3 with page size 5 and x 0 gives x 10.
            mvTargetPosition = new Vector3(_Bounds.x + _PageSize * (mCurPageNumber - 1), _Bounds.y, mvGameObjectInitialPosition.z);
        }
        else if (_ScrollType == eScrollType.ScorllVertical)
        {
            mvTargetPosition = new Vector3(_Bounds.x, _Bounds.y + _PageSize * (mCurPageNumber - 1), mvGameObjectInitialPosition.z);
        }
        meState = eScrollState.Scorll_Selected;
    }

}
