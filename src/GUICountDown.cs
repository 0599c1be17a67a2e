using UnityEngine;

/// <summary>
/// Plays each item of _itemsCount in turn. Each entry animation's callback exits that item and
/// starts the next one.
/// </summary>
public class GUICountDown : GUIItemsManager {

	public GUIItem[] _itemsCount = new GUIItem[0];

	private int index = 0;		//to control count
	
	void Start () {
		Init ();

		//the count down begins when the game starts
		if( _itemsCount.Length > index ) {
				_itemsCount [index].GetComponent<MenuItemEntryAnim> ().beginAnimationWithCallBack (CountCallBack);
		}
	}

	public void OnSubScreenSelectedEvent(GUIItem item)
	{
		if( meState != eGUI_ITEMS_MANAGER_STATE.Settled)
			return;
	}

	public override void OnSelectedEvent(GUIItem item)
	{
		if( meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null)
		{
		}
	}
	
	public override void OnEntryAnimationCompleted()
	{

	}

	//count even transition call back
	void CountCallBack(GameObject obj){
		//count exit animation
		_itemsCount[index].GetComponent<MenuItemExitAnim>().beginAnimationWithCallBack(null);

		//incresed index value
		index ++;

		//if counts are left in the countdown
		if (_itemsCount.Length > index){
			//count entry animation
			_itemsCount[index].GetComponent<MenuItemEntryAnim>().beginAnimationWithCallBack(CountCallBack);
		}
		else{
			//turn time back to normal
			Time.timeScale = 1;
			//unless coming back from pause, return the paddle and the ball to its normal state
			if(!CommonClass._backFromPause)
				GUIHandler._instance.ResetPaddleAndBall();
			//gameplay-screen is loaded
			_screenManager.LoadScreen("GUIGameplay");
			//sounds are resumed
			SoundManager.Instance.GameResumed();
			// Cleared only after the check above has used it, so the next countdown resets the
			// paddle unless a pause sets it again.
			CommonClass._backFromPause = false;
		}
	}

	public override void OnExitAnimationCompleted()
	{

	}
}
