using UnityEngine;

/// <summary>
/// Base of the table cells. The inspector gives the text fields with their colours and the image
/// fields; a subclass fills them from the JSON string the table passes.
/// </summary>
public class CCell : MonoBehaviour
{
	public TextMesh _Textfield1;
	public TextMesh _Textfield2;
	public TextMesh _Textfield3;
	public TextMesh _Textfield4;
	public Color _TextField1Color = Color.white;
	public Color _TextField2Color = Color.white;
	public Color _TextField3Color = Color.white;
	public Color _TextField4Color = Color.white;
	public GameObject _ImageField1;
	public GameObject _ImageField2;
	public Texture _ImageFieldTexture2;
	public GameObject _TableViewCam;

	[HideInInspector]
	public string _CellUserId = string.Empty;
	[HideInInspector]
	public string _CellUserImgUrl = string.Empty;

	public virtual void initializeWithJSONString(string pJSONString, GameObject cam)
	{
	}

	public virtual void refreshData()
	{
	}
}
