/*
 * Friend-list cell: text fields show a friend's name and message, a picture address is downloaded
 * into the first image field, and the friend's id and picture address are kept in _CellUserId and
 * _CellUserImgUrl. initializeWithJSONString stores the camera that renders the table, parses the
 * JSON and calls refreshData, and Start colours the fields and calls refreshData as well. On each
 * frame LateUpdate casts a ray from that camera through the mouse. On a left click on an AcceptBtn
 * or InviteBtn collider inside the camera's square view, it logs the friend id of the cell that
 * owns the button.
 */
using UnityEngine;
using System.Collections;
using FBKit;

public class CFBFriendListCell : CCell {

    private string mImageURL = string.Empty;
    private FBKit.JSONObject _jsonObject ;

	// Use this for initialization
	void Start () {
        if (_Textfield1 != null)
        {
            _Textfield1.renderer.material.color = _TextField1Color;
        }
        if (_Textfield2 != null)
        {
            _Textfield2.renderer.material.color = _TextField2Color;
        }

        if (_ImageField2 != null)
        {
            if (_ImageFieldTexture2 != null)
            {
                _ImageField2.renderer.material.mainTexture = _ImageFieldTexture2;
            }
        }

        if (_Textfield3 != null)
        {
            _Textfield3.renderer.material.color = _TextField3Color;
        }

        if (_Textfield4 != null)
        {
            _Textfield4.renderer.material.color = _TextField4Color;
        }
        refreshData();
	}

    public override void initializeWithJSONString(string pJSONString, GameObject cam)
    {
        // LateUpdate builds its ray and its bounds test from this camera.
        _TableViewCam = cam;
        _jsonObject = new JSONObject(pJSONString);
        // refreshData also copies Picture into _CellUserImgUrl; here the value only decides
        // whether a download starts at all.
        mImageURL = _jsonObject.GetField("Picture").str;
        refreshData();

        if (mImageURL != string.Empty)
        {
            StartCoroutine(LoadImageFromURL(mImageURL));
        }
    }

    private IEnumerator LoadImageFromURL(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        // On a download error the image field is left unchanged; otherwise the texture takes the
        // size of the loaded image.
        if (www.error == null)
        {
            Texture2D tex = new Texture2D(256, 256, TextureFormat.RGB24, false);
            www.LoadImageIntoTexture(tex);
            tex.wrapMode = TextureWrapMode.Clamp;
            tex.anisoLevel = 9;
            tex.filterMode = FilterMode.Bilinear;
            _ImageField1.renderer.material.mainTexture = tex;
        }
    }
    public override void refreshData()
    {
        if (_jsonObject != null)
        {
            if (_jsonObject.HasField("Name"))
            {
                if (_Textfield1 != null)
                    _Textfield1.text = _jsonObject.GetField("Name").str;

            }
            if (_jsonObject.HasField("Message"))
            {
                if (_Textfield2 != null)
                    _Textfield2.text = _jsonObject.GetField("Message").str;
            }
            if (_jsonObject.HasField("UserId"))
            {
                // These ids are what LateUpdate compares to decide which cell answers a button
                // click.
                _CellUserId = _jsonObject.GetField("UserId").str ;
            }
            if (_jsonObject.HasField("Picture"))
            {
                _CellUserImgUrl = _jsonObject.GetField("Picture").str;
            }

        }
        
    }

	void loadPhotoFromNet () {

	}

    void LateUpdate()
    {
        RaycastHit hit;
        Ray ray = _TableViewCam.camera.ScreenPointToRay(Input.mousePosition);
        // Only colliders within 1000 units of the camera along the ray count as hits.
        if (Physics.Raycast(ray, out hit, 1000))
        {   // Desired GameObject being hit ? 
            // GetMouseButtonDown is true only on the frame the left button goes down, so a held
            // button logs once per click, not once per frame.
            if (Input.GetMouseButtonDown(0))
            {
                Vector3 worldPoint = _TableViewCam.camera.ScreenToWorldPoint(Input.mousePosition);
                // The click must land in a square of half-width orthographicSize around the camera
                // in x and y; with the camera at (0, 0) and size 5, x and y must both lie strictly
                // between -5 and 5.
                if (worldPoint.x > _TableViewCam.camera.transform.position.x - _TableViewCam.camera.orthographicSize)
                {
                    if (worldPoint.x < _TableViewCam.camera.transform.position.x + _TableViewCam.camera.orthographicSize)
                    {
                        if (worldPoint.y > _TableViewCam.camera.transform.position.y - _TableViewCam.camera.orthographicSize)
                        {
                            if (worldPoint.y < _TableViewCam.camera.transform.position.y + _TableViewCam.camera.orthographicSize)
                            {
                                if (hit.collider.name == "AcceptBtn")
                                {
                                    // The button's parent object carries the cell component. Every
                                    // cell runs this same test on the same click, so comparing
                                    // that cell's id with this one means that only the owning cell
                                    // logs it.
                                    GameObject cell = hit.collider.gameObject;
                                    cell = cell.transform.parent.gameObject ;

                                    if ((cell.GetComponent<CFBFriendListCell>())._CellUserId == _CellUserId)
                                    {
                                        Debug.Log((cell.GetComponent<CFBFriendListCell>())._CellUserId);
                                    }

                                }
                                else if (hit.collider.name == "InviteBtn")
                                {
                                    GameObject cell = hit.collider.gameObject;
                                    cell = cell.transform.parent.gameObject ;

                                    if ((cell.GetComponent<CFBFriendListCell>())._CellUserId == _CellUserId)
                                    {
                                        Debug.Log((cell.GetComponent<CFBFriendListCell>())._CellUserId);
                                    }
                                }
                            }
                        }
                    }
                }
                
            }
        }
    }
}
