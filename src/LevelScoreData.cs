/*
 * Holds one fixed total-score value per level, for levels 1 to 40, and shares it through the
 * static _instance set in Awake. If another instance wakes later, its Awake replaces _instance.
 */
using UnityEngine;

public class LevelScoreData : MonoBehaviour {
	
	public static LevelScoreData _instance;
	private int[] level = new int[41];
	// Use this for initialization
	void Awake () 
	{
		
		_instance = this;
		// Slot 0 is a placeholder, so the level number indexes the array directly.
		level[0] = 0;
		
		level[1] = 12400;
		level[2] = 20675;
		level[3] = 11100;
		level[4] = 26250;
		level[5] = 14750;
		level[6] = 6250;
		level[7] = 21750;
		level[8] = 23775;
		level[9] = 23700;
		level[10] =25400;
		
		level[11] = 19350;
		level[12] = 16200;
		level[13] = 16200;
		level[14] = 12800;
		level[15] = 17002;
		level[16] = 17800;
		level[17] = 16750;
		level[18] = 17000;
		level[19] = 20575;
		level[20] = 9450;
		
		level[21] = 29850;
		level[22] = 18450;
		level[23] = 12550;
		level[24] = 25750;
		level[25] = 21300;
		level[26] = 14650;
		level[27] = 19000;
		level[28] = 20200;
		level[29] = 19200;
		level[30] = 13400;
		
		level[31] = 17150;
		level[32] = 16700;
		level[33] = 20200;
		level[34] = 23850;
		level[35] = 32200;
		level[36] = 12025;
		level[37] = 23750;
		level[38] = 21600;
		level[39] = 25800;
		level[40] = 37500;
	}

	public int GetlevelTotalScore(int pIndex)
	{
		// There is no range check: any pIndex outside 0 to 40 throws IndexOutOfRangeException.
		return level[pIndex];
	}
}
