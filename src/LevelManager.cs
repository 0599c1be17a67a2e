/*
 * Loads the level file for the selected level from Resources and turns it into obstacles with a
 * hand-written tokenizer rather than an XML parser. The text is normalised so that tags, attribute
 * names, quoted values and the closing slash land in separate tokens. Each token is then sorted by
 * whether it holds '<', '/' or a quote. Name and Type values set the pending obstacle's fields.
 * When a Transform element closes with '/', its nine values become position, rotation and scale
 * for LevelHandler.CreateStaticObstacle, and LevelHandler.ClearStatic runs after every token is
 * handled.
 */
using UnityEngine;
using System.Collections;
using System;

public sealed class LevelManager : MonoBehaviour
{
    public LevelHandler _levelHandler;

    private string msName;
    private int miType;
    private int miLevel;
    private int miStage;
    private float mfPosX, mfPosY, mfPosZ;
    private string msCollider;
    private string msTrigger;
    private string msPowerUpActive;
    private string msPowerUpID;
    private string msLifeHitCount;
    public TextAsset xmlDefinition;
    private string readText;
    /// <summary>
    /// Stack of open element names: opening tags push, and both closing tags and self-closing '/'
    /// tokens pop.
    /// </summary>
    private ArrayList tagList = new ArrayList();
    private ArrayList attributesList = new ArrayList();
    /// <summary>
    /// Quoted values of the current element in document order; emptied when a new tag opens or an
    /// element self-closes.
    /// </summary>
    private ArrayList valueList = new ArrayList();                     //To store the value of the attribute     

    // Use this for initialization
    void Start()
    {
        ParsingXML();
    }

    public void ParsingXML()
    {
        // The path is Levels/Level plus the selected level number, so level 5 reads Levels/Level5.
        xmlDefinition = Resources.Load("Levels/Level" + CommonClass._LevelSelectedButton) as TextAsset;
        readText = xmlDefinition.text; 
                                    

        string currentElement = null;
        string attribute = null;
        string value = null;

        readText.Trim();

        // Repeated until no double space remains, so most separators become a single space.
        while (readText.Contains("  "))
        {
            readText = readText.Replace("  ", " ");
        }

        readText = readText.Replace("< ", "<");
        // Puts a space before a slash that follows a quote, so x="1"/> yields "1" and / as
        // separate tokens.
        readText = readText.Replace("\"/", "\" /");

        
        // Removing spaces around '=' keeps each name and value together until the split on '='
        // separates them.
        readText = readText.Replace(" = ", "=");
        readText = readText.Replace("= ", "=");
        readText = readText.Replace(" =", "=");
        
        readText = readText.Replace("\t", string.Empty);

        // Example: <Transform px="1" /> splits into <Transform, px, "1", / and an empty token from
        // the '>', which the check below skips.
        string[] strLine = readText.Split(new char[] { ' ', '=', '>', '\n' });    
                                                                             

        foreach (string s in strLine)
        {

            if (s != string.Empty && s != null)
            {

                // A '<' without '/' opens an element and starts fresh attribute and value lists.
                if (s.IndexOf("<") != -1 && s.IndexOf("/") == -1)
                {
                    currentElement = s.Replace("<", string.Empty);
                    tagList.Add(currentElement);
                    valueList.Clear();
                    attributesList.Clear();
                }

                // Closing tags such as </Level pop the element stack.
                if (s.IndexOf("<") != -1 && s.IndexOf("/") != -1)
                {

                    currentElement = s.Replace("</", string.Empty);
                    tagList.RemoveAt(tagList.Count - 1);
                }

                else if (s.IndexOf("<") == -1 && s.IndexOf("\"") == -1 && s.IndexOf("/") == -1)
                {
                    attribute = s;
                    attributesList.Add(attribute);
                }
                else if (s.IndexOf("/") != -1)
                {
                    value = s.Replace("/", string.Empty);
                    value = value.Replace("\"", string.Empty);
                    valueList.Add(value);

	                    // A Transform element must supply nine values in order: position x,y,z,
	                    // rotation x,y,z and scale x,y,z. float.Parse throws on any value that is
	                    // not a number.
	                    if (currentElement == "Transform")
	                    {
	                        Vector3 pos = Vector3.zero;
	                        Vector3 rot = Vector3.zero;
	                        Vector3 scale = Vector3.zero;
	
	                        pos.x = float.Parse(valueList[0].ToString());
	                        pos.y = float.Parse(valueList[1].ToString());
	                        pos.z = float.Parse(valueList[2].ToString());
	
	                        rot.x = float.Parse(valueList[3].ToString());
	                        rot.y = float.Parse(valueList[4].ToString());
	                        rot.z = float.Parse(valueList[5].ToString());
	
	                        scale.x = float.Parse(valueList[6].ToString());
	                        scale.y = float.Parse(valueList[7].ToString());
	                        scale.z = float.Parse(valueList[8].ToString());
	                        // Name and Type come from whichever element last set them, since those
	                        // fields persist between elements.
	                        _levelHandler.CreateStaticObstacle(miType, miStage, msName, pos, rot, scale);
	
	                    }
                    valueList.Clear();
                    attributesList.Clear();

                    // Pops the self-closed element so the stack matches the nesting again.
                    tagList.RemoveAt(tagList.Count - 1);
                }
                else if (s.IndexOf("\"") != -1)
                {
                    value = s.Replace("\"", string.Empty);
                    valueList.Add(value);

                    // Name must be the first quoted value of its element and Type the second,
                    // because they read index 0 and 1 rather than the value just added.
                    if (attribute == "Name")
                    {
                        msName = valueList[0].ToString();
                    }
                    if (attribute == "Type")
                    {
                        // A Type that fails to parse leaves miType at 0, which LevelHandler turns
                        // into an empty placeholder.
                        Int32.TryParse(valueList[1].ToString(), out miType);
                    }
                }
            }
        }
        // Runs after the whole file, so LevelMag receives the totals of the obstacles just built.
        _levelHandler.ClearStatic();
    }
  }//End of Class
