using UnityEngine;

//page indicator for the screen scroll
//shows the below yellow dotted item. 

public class CPagingIndicator : MonoBehaviour
{
    public GameObject _PageIndicatorPrefab; //our the dot instance
    CPageView _PageView; //details of the view

    //base position of the objects yellow dots
    public Vector3 _BasePosition = new Vector3(0, 0, 0);
    public Vector3 _PositionDiff = new Vector3(1, 0, 0);
    GameObject[] _IndicatorArray;

    //colors that infdicates what pag we are on
    public Color _ActiveColor = new Color(1, 1, 1, 1);
    public Color _InActiveColor = new Color(1, 1, 1, 0.5F);

    int miNumPage = 1;
    int miCurPage = 1;


    // Use this for initialization
    void Start()
    {
        _PageView = GetComponent<CPageView>();

        if (_PageView != null)
        {
            Initialize();

        }
    }

    void Initialize()
    {
        // Uses assignment, which replaces any other listener on the page view.
        _PageView._PagingCallBack = OnPageSelected;
        miNumPage = _PageView._NumPages;
        _IndicatorArray = new GameObject[miNumPage];

        Vector3 tvDotPosition = _BasePosition;
        if (miNumPage > 1)//if theres more than 1 
        {
            // Centres the row on _BasePosition. For example, 4 dots with a step of (1,0,0) sit at
            // -1.5, -0.5, 0.5 and 1.5.
            tvDotPosition -= (miNumPage / 2F - 0.5F) * _PositionDiff; //make it so that the position of the dots to the yn axis
        }

        //create the nnumber of dots
        for (int i = 0; i < miNumPage; i++)
        {
            // Dots are spawned at _BasePosition and then re-placed in local space once parented.
            _IndicatorArray[i] = Instantiate(_PageIndicatorPrefab, _BasePosition, Quaternion.identity) as GameObject;//create the instance of the dot
            _IndicatorArray[i].transform.parent = transform;
            _IndicatorArray[i].transform.localPosition = tvDotPosition;
            tvDotPosition += _PositionDiff; //update the second dot position
        }

        // Marks page 1 explicitly, since CPageView's OnEnable ran before this callback was hooked.
        OnPageSelected(1);
    }

    void OnPageSelected(int pPageNumber)
    {

        // Converts the 1-based page to a 0-based index, which GetCurrentPage also returns.
        miCurPage = pPageNumber - 1;//mark the current page marker according to the position of the screen


        for (int i = 0; i < _IndicatorArray.Length; i++)// all dots will reset
        {
            // Accessing .material gives each dot its own material, so colouring one does not
            // affect the others.
            _IndicatorArray[i].GetComponent<Renderer>().material.color = _InActiveColor;
        }

        if (miCurPage >= 0 && miCurPage < _IndicatorArray.Length)//we only activate one at a time or the one which is marked
        {
            _IndicatorArray[miCurPage].GetComponent<Renderer>().material.color = _ActiveColor;

            // MenuHandler._instance must exist whenever a valid page is selected.
            MenuHandler._instance.SetUnlockVisibility(miCurPage);

        }
    }

    public int GetCurrentPage()
    {
        return miCurPage;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
