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
	/// Waits for the download to end before assigning; the texture is set only when the download
	/// succeeded, so a failed one leaves the current picture.
	/// </summary>
	IEnumerator LoadImageFromURL(string url)
	{
		WWW www = new WWW (url);
        yield return www;
	
		if (www.error == null)
			gameObject.guiTexture.texture=www.texture;			
	}
}
