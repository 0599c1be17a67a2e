using UnityEngine;

/// <summary>
/// Base of the table cells. The inspector gives the text and image fields; a subclass fills them
/// from the JSON string the table passes.
/// </summary>
public class CCell : MonoBehaviour
{
	public TextMesh _Textfield1;
	public TextMesh _Textfield2;
	public TextMesh _Textfield3;
	public GameObject _ImageField1;

	protected TextMesh _Textfield4;
	protected Color _TextField1Color = Color.white;
	protected Color _TextField2Color = Color.white;
	protected Color _TextField3Color = Color.white;
	protected Color _TextField4Color = Color.white;
	protected GameObject _ImageField2;
	protected Texture _ImageFieldTexture2;
	protected GameObject _TableViewCam;
	protected string _CellUserId = string.Empty;
	protected string _CellUserImgUrl = string.Empty;

	public virtual void initializeWithJSONString(string pJSONString, GameObject cam)
	{
	}

	public virtual void refreshData()
	{
	}
}
