using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows a picture fetched from a web address on this object's guiTexture.
/// </summary>
public class ImageLoader : MonoBehaviour
{

	public ImageLoader ()
	{
	}
	
	public void LoadFromURL(string url)
	{
		StartCoroutine(LoadImageFromURL(url));		
	}
	
	
	/// <summary>
	/// Waits for the download to end before assigning; the texture is set from whatever the request
	/// returns.
	/// </summary>
	IEnumerator LoadImageFromURL(string url)
	{
		WWW www = new WWW (url);
        yield return www;
	
		gameObject.guiTexture.texture=www.texture;			
	}
}
