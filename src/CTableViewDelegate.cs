/*
 * Keeps a table-data string for a CTableView and can cache it in PlayerPrefs under _StorageName.
 * Init finds the table view on this object if none is set. Then, when offline capability is on and
 * the key exists, it passes the stored string to FillTableViewWithData. That method clears the
 * table, keeps the string and saves it back.
 */
using UnityEngine;


public class CTableViewDelegate : MonoBehaviour
{
	
	public CTableView 	_TableView;
	public bool			_OfflineCapability = false;
		
	protected string		_TableViewData;
	public string			_StorageName = string.Empty;

	void Start ()
	{
	}
	
	public void Init()
	{
		if(_TableView == null)
		{
			_TableView = GetComponent<CTableView>();
		}
		
		if(_TableView == null)
		{
			Debug.Log("TableView Component Missing");
		}
		
		bool bDoesKeyExist = false;
		if(_StorageName != string.Empty)
		{
			bDoesKeyExist = PlayerPrefs.HasKey(_StorageName);
		}
		
		if(_OfflineCapability == true && bDoesKeyExist == true)
		{ 
			_TableViewData = PlayerPrefs.GetString(_StorageName);
			
			// Fill TableView
			if(_TableViewData != null)
			{
				FillTableViewWithData(_TableViewData,0);
			}
		}
	}
	
	public void Clear()
	{
		_TableView.Clear();
	}

	public virtual void FillTableViewWithData(string pString,int pCellType)
	{
		
		// Null or empty input returns early, so the saved data stays untouched.
		if(pString == null || pString == string.Empty)
		{
			return;
		}
		
		/// Clear TableView
		if(_TableView != null)
		{
			Clear();
		
			_TableViewData = pString;
			Save();
		}	
	
	}
	
	public void Save()
	{
		if(_StorageName != string.Empty && _OfflineCapability == true)
		{
			PlayerPrefs.SetString(_StorageName,_TableViewData);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{	
	}
	
	
}
