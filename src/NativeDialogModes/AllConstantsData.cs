/*
 * Shared enums for GUI item states and types, alignment, scrolling, online and external requests,
 * ad pacing, fades, level status and obstacle kinds, plus a dialog-mode enum inside the
 * NativeDialogModes namespace. Most members carry explicit integer values. Numbers that are stored
 * or passed around therefore map to members by value, so reordering members does not change their
 * meaning.
 */
using UnityEngine;

/// <summary>
/// Four states numbered 0 to 3, in the order Enter, Settled, Exiting, ExitComplete.
/// </summary>
public enum eGUI_ITEMS_MANAGER_STATE
{
	Enter 			= 0,
	Settled			= 1,
	Exiting			= 2,
	ExitComplete	= 3
}

/// <summary>
/// Level lock state as stored in the "levelStatus" prefs; a missing key reads as LOCKED.
/// </summary>
public enum eLevelStatus
{
	LOCKED			= 0,
	UNLOCKED		= 1
}

/// <summary>
/// Values 0 to 4 select the kind of GUI item.
/// </summary>
public enum eGUI_ITEM_TYPE
{
	Item			= 0,
	Image			= 1,
	Text			= 2,
	Button			= 3,
	AnimatingImage	= 4
}
public enum eGUIAlignment
{
	Align_None		= 0,
	Align_Center	= 1,
	Align_Up		= 2,
	Align_Down		= 3
}
/// <summary>
/// ScorllAll is 3, the sum of ScorllVertical 1 and ScorllHorizontal 2, though the enum has no Flags
/// attribute.
/// </summary>
public enum eScrollType
{
	ScorllNone		= 0,
	ScorllVertical 	= 1,
	ScorllHorizontal= 2,
	ScorllAll		= 3
}
/// <summary>
/// Five states valued 0 to 4 in declaration order.
/// </summary>
public enum eScrollState
{
	Scorll_Selected	= 0,
	Scorll_Moved 	= 1,
	Scorll_Thrown	= 2,
	Scorll_HitBound	= 3,
	Scorll_Settled	= 4
}

/// <summary>
/// Request kinds run from 0 to 10 with no gaps; the comma after the last member is legal C#.
/// </summary>
public enum eONLINE_REQ_TYPE
{
	LOGIN						= 0,
	LOGOUT						= 1,
	INVITE_FRIENDS				= 2,
	SHARE_ON_WALL				= 3,
	SHARE_SCREEN_SHOT_ON_WALL	= 4,
	UPDATE_VALUE_TO_SERVER		= 5,
	GET_VALUE_FOR_KEY_FROM_SERVER= 6,
	GET_TOP_RANKING_LIST 		= 7,
	GET_TOP_N_RANKING_LIST		= 8,
	CANCEL_REQUEST				= 9,
	NO_INTERNET_CONNECTION		= 10,
	
}

/// <summary>
/// Values 0 to 23 have no gaps, and blank lines group them into in-app, ad display, ad hiding,
/// reporting, showing, rating and popup, social and app actions, loading screen, and analytics.
/// </summary>
public enum eEXTERNAL_REQ_TYPE
{
	Initialize					= 0,
	GetInAppData				= 1,
	InAppConsumable				= 2,
	InAppNonConsumable			= 3,
	
	Show_Banner_Top_Ads			= 4,
	Show_Banner_Bottom_Ads		= 5,	
	Show_FullScreen_Ads			= 6,
	
	Hide_Banner_Ads				= 7,	
	Hide_FullScreen_Ads			= 8,
	
	Send_Score					= 9,
	Send_Achievement			= 10,
	Send_Flurry					= 11,
	
	Show_Score					= 12,
	Show_Achievement			= 13,
	
	RateApplication				= 14,
	ShowPopup					= 15,
	
	Facebook					= 16,
	Twitter						= 17,
	MoreGames					= 18,
	ApplicationQuit				= 19,
	
	StartLoadingScreen			= 20,
	StopLoadingScreen			= 21,
	
	GoogleAnalyticsScreen		= 22,
	GoogleAnalyticsEvent		= 23,
}

/// <summary>
/// Two ways of pacing ads, valued 0 and 1.
/// </summary>
public enum eADS_DISPLAY_INTERVAL_TYPE
{
	TimeDelay					= 0,
	Counter						= 1,
}
/// <summary>
/// FadeInAndOut is 3, equal to FadeInOnly 1 plus FadeOutOnly 2.
/// </summary>
public enum eFadeConditions
{
	NoFade = 0,
	FadeInOnly = 1,
	FadeOutOnly = 2,
	FadeInAndOut = 3
}

/// <summary>
/// Obstacle kinds start at 1, not 0, so a default-initialized eObsType holds 0, which names no
/// member.
/// </summary>
public enum eObsType
{
	Obs_Blue_Ball_01		= 1,
	Obs_Blue_Ball_02		= 2,
	Obs_Bulb				= 3,
	Obs_Candy_01			= 4,
	Obs_Candy_02			= 5,
	Obs_Candy_03			= 6,
	Obs_Candy_04			= 7,
	Obs_Candy_05			= 8,
	Obs_Candy_06			= 9,
	Obs_Candy_07			= 10,
	Obs_Candy_08			= 11,
	Obs_Candy_09			= 12,
	Obs_Candy_10			= 13,
	Obs_Candy_11			= 14,
	Obs_Candy_12			= 15,
	Obs_Candy_13			= 16,
	Obs_Candy_14			= 17,
	Obs_Candy_15			= 18,
	Obs_Candy_16			= 19,
	Obs_Candy_17			= 20,
	Obs_Candy_18			= 21,
	Obs_Candy_19			= 22,
	Obs_Candy_20			= 23,
	Obs_Candy_21			= 24,
	Obs_Candy_22			= 25,
	Obs_Candy_23			= 26,
	Obs_Candy_24			= 27,
	Obs_Candy_25			= 28,
	Obs_Candy_26			= 29,
	Obs_Candy_27			= 30,
	Obs_Candy_28			= 31,
	Obs_Chery				= 32,
	Obs_Hat					= 33,
	Obs_Sock_01				= 34,
	Obs_Sock_02				= 35,
	Obs_Sock_03				= 36,
	Obs_CoinGold			= 37,
	Obs_Flower				= 38,
	Obs_GiftBox				= 39,
	Obs_GiftBox_Orange		= 40,
	Obs_GiftBox_Red			= 41,
	Obs_GiftBox_white		= 42,
	Obs_GoldLight			= 43,
	Obs_GreenBall			= 44,
	Obs_GreenBox			= 45,
	Obs_HalfIceCube			= 46,
	Obs_IceCube				= 47,
	Obs_IcerCube_Conner		= 48,
	Obs_IcePoint			= 49,
	Obs_IceTriangle			= 50,
	Obs_Jelly_01			= 51,
	Obs_Jelly_02			= 52,
	Obs_Jelly_03			= 53,
	Obs_Matel				= 54,
	Obs_MatelCircle			= 55,
	Obs_MiddleCoolOne		= 56,
	Obs_OrangeBal_01		= 57,
	Obs_OrangeBal_02		= 58,
	Obs_Red_Box				= 59,
	Obs_Star_01				= 60,
	Obs_Star_02				= 61,
	Obs_Star_03				= 62,
	Obs_White_Vircle		= 63,
	Obs_X_Tree_01			= 64,
	Obs_X_Tree_02			= 65,
	Obs_new1				= 66,
	Obs_new2				= 67,
	Obs_new3				= 68,
	Obs_new4				= 69,
	Obs_new5				= 70,
	Obs_new6				= 71,
	Obs_new7				= 72,
	Obs_new8				= 73,
	Obs_new9				= 74,
	Obs_new10				= 75,
	Obs_new11				= 76,
	Obs_new12				= 77,
	Obs_new13				= 78,
	Obs_new14				= 79,
	Obs_new15				= 80,
	Obs_new16				= 81,
	Obs_new17				= 82,
	Obs_new18				= 83,
	Obs_new19				= 84,
	Obs_new20				= 85,
	Obs_new21				= 86,
	Obs_new22				= 87,
	Obs_new23				= 88,
	Obs_new24				= 89,
	Obs_new25				= 90,
	Obs_new26				= 91,
	Obs_new27				= 92,
	Obs_new28				= 93,
	Obs_new29				= 94,
	Obs_new30				= 95,
	Obs_new31				= 96,
	Obs_new32				= 97,
	Obs_new33				= 98,
	Obs_new34				= 99,
	Obs_new35				= 100,
	Obs_new36				= 101,
	Obs_new37				= 102,
	Obs_new38				= 103,
	Obs_new39				= 104,
	Obs_new40				= 105,
	Obs_new41				= 106,
	/// <summary>
	/// Obs_new42 at 107 is the highest value, and the numbering runs without gaps from 1.
	/// </summary>
	Obs_new42				= 107,
}

namespace NativeDialogModes
{
/// <summary>
/// eModes lives in the NativeDialogModes namespace, so code outside it must import or qualify that
/// namespace; the semicolon after the closing brace is legal and has no effect.
/// </summary>
public enum eModes
{
	WEBVIEW_DIALOG_MODE 				= 0,
	FAST_APP_SWITCH_SHARE_DIALOG		= 1
};
}
