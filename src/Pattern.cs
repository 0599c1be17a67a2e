/*
 * Holds a section number, starting at 1, and a completion flag, starting true, behind plain
 * getters and setters.
 */
using UnityEngine;
public class Pattern : MonoBehaviour
{
	public int _SectionID = 1;

	public bool PatternCompletes = true;

	public int WhichSection()
	{
		return this._SectionID;
	}

	public void SetSectionID(int IdNum)
	{
		this._SectionID = IdNum;
	}

	public void SetPatterComplete(bool state)
	{
		this.PatternCompletes = state;
	}

	public bool GetPatterComplete()
	{
		return this.PatternCompletes;
	}
}
