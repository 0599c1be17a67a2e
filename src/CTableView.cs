using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A list of cells: addCellOfType puts a copy of _CellPrefabs[pType] under the table, each new
/// cell a unit below the previous one, and gives it its JSON data and the table's camera.
/// </summary>
public class CTableView : MonoBehaviour
{
	public GameObject[] _CellPrefabs;
	public GameObject _TableViewCam;

	private float mfCellHeight = 1.0f;
	private List<GameObject> mCells = new List<GameObject>();

	public void Clear()
	{
		for(int i = 0; i < mCells.Count; i++)
		{
			Destroy(mCells[i]);
		}
		mCells.Clear();
	}

	public void addCellOfType(int pType, string pJSONString)
	{
		GameObject tCell = Instantiate(_CellPrefabs[pType]) as GameObject;
		tCell.transform.parent = transform;
		tCell.transform.localPosition = new Vector3(0, -mfCellHeight * mCells.Count, 0);
		mCells.Add(tCell);
		tCell.GetComponent<CCell>().initializeWithJSONString(pJSONString, _TableViewCam);
	}
}
