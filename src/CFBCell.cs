/*
 * Fills one table cell from a JSON string: a name, a score and a rank go into text fields, and a
 * picture address is downloaded by coroutine into the first image field. Start sets colours and an
 * optional fixed texture from inspector fields and then calls refreshData.
 * initializeWithJSONString also calls refreshData after it parses its input, so the text appears
 * whichever of the two runs first.
 */
using UnityEngine;
using System.Collections;
using FBKit;

public  class CFBCell : CCell {

	// Use this for initialization
    private string mImageURL = string.Empty;
    private FBKit.JSONObject _jsonObject;
	void Start () {
        if (_Textfield1 != null)
        {
            _Textfield1.renderer.material.color = _TextField1Color;
        }
        if (_Textfield2 != null)
        {
            _Textfield2.renderer.material.color = _TextField2Color;
        }
        if (_Textfield3 != null)
        {
            _Textfield3.renderer.material.color = _TextField3Color;
        }

        if (_Textfield4 != null)
        {
            _Textfield4.renderer.material.color = _TextField4Color;
        }

        if (_ImageField2 != null)
        {
            if (_ImageFieldTexture2 != null)
            {
                _ImageField2.renderer.material.mainTexture = _ImageFieldTexture2;
            }
        }

        refreshData();
	}

  
    public override void initializeWithJSONString(string pJSONString, GameObject cam)
    {
        // The parsed object is kept so that later refreshData calls can read it again; until this
        // runs, refreshData leaves every field as it is.
        _jsonObject = new JSONObject(pJSONString);
        mImageURL = _jsonObject.GetField("Picture").str;

        refreshData();

        if (mImageURL != string.Empty)
        {
            // An empty Picture value starts no download, so the first image field keeps whatever
            // texture it had.
            StartCoroutine(LoadImageFromURL(mImageURL));
        }
    }

    private IEnumerator LoadImageFromURL(string url)
    {
        WWW www = new WWW(url);
        // Waits for the download to finish; on an error the image field is left unchanged.
        yield return www;
        if (www.error == null)
        {
            Texture2D tex = new Texture2D(256, 256, TextureFormat.RGB24,false);
            // LoadImageIntoTexture replaces the 256 by 256 placeholder with the image at its own
            // size.
            www.LoadImageIntoTexture(tex);
            tex.wrapMode = TextureWrapMode.Clamp;
            tex.anisoLevel = 9;
            tex.filterMode = FilterMode.Bilinear;
            _ImageField1.renderer.material.mainTexture = tex;
        }
    }

    public override void refreshData(){
        if (_jsonObject != null)
        {
            if (_jsonObject.HasField("Name"))
            {
                string userName = _jsonObject.GetField("Name").str;
                // Names over 14 characters show their first 13 plus two dots: a 20-character name
                // becomes 15 characters, while one of exactly 14 stays whole.
                if (userName.Length > 14)
                {
                    _Textfield1.text = userName.Substring(0, 13) + "..";
                }
                else
                {
                    _Textfield1.text = userName;
                }
                // Score and Rank are read only inside the Name check, so a JSON without Name fills
                // none of the three fields.
                if (_jsonObject.HasField("Score"))
                {
                    if (_Textfield2 != null)
                        _Textfield2.text = "Score: " + _jsonObject.GetField("Score").str;
                }
                if (_jsonObject.HasField("Rank"))
                {
                    if (_Textfield3 != null)
                    {
                        _Textfield3.text = string.Empty + _jsonObject.GetField("Rank").str;
                    }
                }                
            }
        }
    }

	void loadPhotoFromNet () {

	}

	void Update () {
      
	}
}
