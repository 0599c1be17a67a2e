/*
 * Turns a JSON array string into table rows. OnReceivedData uses the inspector-set JSONString when
 * it gets null or empty text, then FillTableViewWithData clears the table, stores the raw string
 * in _TableViewData, calls Save, and adds one cell per array entry. Each cell is a new JSON object
 * with selected fields copied across, and its printed text goes to addCellOfType. An empty array
 * gives six identical placeholder cells of type 0. Awake calls Init before any data arrives.
 */
using UnityEngine;
using System.Collections;
using FBKit;

public class FBTableViewDelegate : CTableViewDelegate {

    /// <summary>
    /// If this is also empty when OnReceivedData falls back to it, FillTableViewWithData does
    /// nothing.
    /// </summary>
    public string JSONString=string.Empty;
	
	private void Awake()
	{
		Init();
	}
	
	public void OnReceivedData(string pString, int pCellType)
	{
        if(pString==null||pString==string.Empty)
            pString=JSONString;
		FillTableViewWithData(pString, pCellType);
	}
	
	/// <summary>
	/// pCellType picks the cell layout: 0 for score rows, 1 for message rows. Any other value clears the
	/// table and adds no rows.
	/// </summary>
	public override void FillTableViewWithData(string pString, int pCellType)
	{
		// Null or empty text leaves the table and its existing rows untouched, because Clear only
		// runs inside this check.
		if(pString!=null&&pString!=string.Empty)
		{
			if(_TableView!=null)
			{
                // Clear runs before the new string is stored, so each call replaces the previous
                // rows rather than adding to them.
                Clear();
				_TableViewData=pString;
				Save();
				
				JSONObject json = new JSONObject(pString);
				// For an array of two entries, Count is 2 and two cells of the chosen type are
				// added.
				ArrayList entries = json.list;

				if(entries.Count>0)
				{
                    if (pCellType == 0) {
                        foreach(JSONObject entry in entries)
                        {
                            JSONObject cellInfo = new JSONObject();
                            cellInfo.type = JSONObject.Type.OBJECT;
                            cellInfo.AddField("Name", entry.GetField("Name").str);
                            cellInfo.AddField("Score", entry.GetField("Score").str);
                            cellInfo.AddField("Rank", entry.GetField("Rank").str);
                            // The entry's Image field is stored in the cell under the key Picture.
                            cellInfo.AddField("Picture", entry.GetField("Image").str);
                            // Installed is read as a boolean (.b), while the other fields are read
                            // as strings.
                            cellInfo.AddField("Installed", entry.GetField("Installed").b);
                            _TableView.addCellOfType(0, cellInfo.print());
                        }
                    }
                    else if (pCellType == 1) {
                        foreach(JSONObject entry in entries)
                        {
                            JSONObject cellInfo = new JSONObject();
                            cellInfo.type = JSONObject.Type.OBJECT;
                            cellInfo.AddField("Name", entry.GetField("Name").str); 
                            // The message row takes the entry's Score value and stores it under
                            // the key Message.
                            cellInfo.AddField("Message", entry.GetField("Score").str);
                            cellInfo.AddField("UserId", entry.GetField("UserId").str);
                            cellInfo.AddField("Picture", entry.GetField("Image").str);
                            _TableView.addCellOfType(1, cellInfo.print());
                        } 
                    }
				}
				else 
				{

					// One placeholder object with the text NO STATS TODAY is printed six times as
					// type 0 cells.
					JSONObject cellInfo = new JSONObject();
					cellInfo.type = JSONObject.Type.OBJECT;
					cellInfo.AddField("textField1", "NO STATS TODAY");
					cellInfo.AddField("Rounds", 0);                    
					cellInfo.AddField("textField2", string.Empty);
					cellInfo.AddField("textField4", string.Empty);
					cellInfo.AddField("Scored", 0);
					cellInfo.AddField("textField3", string.Empty);

					_TableView.addCellOfType(0, cellInfo.print());
					_TableView.addCellOfType(0, cellInfo.print());
					_TableView.addCellOfType(0, cellInfo.print());
					_TableView.addCellOfType(0, cellInfo.print());
					_TableView.addCellOfType(0, cellInfo.print());
					_TableView.addCellOfType(0, cellInfo.print());

				}
			}
		}

	}
	
	
	// Update is called once per frame
	void Update () {
	
	}


}
