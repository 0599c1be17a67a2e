/*
 * Lazily creates a GameObject with GameplayHandlerImplementation on first Instance access and
 * caches it; the component's destroy callback clears the cache so a later access builds another.
 */
using UnityEngine;

public class GameplayHandler
{
	private static GameplayHandlerImplementation mInstance = null;

	public static GameplayHandlerImplementation Instance
	{
		get
		{
			if( mInstance == null )
			{
				GameObject tManagerObj   	 = new GameObject();
				tManagerObj.name 		 	 = "GameplayHandlerImplementation";
				mInstance 					 = tManagerObj.AddComponent<GameplayHandlerImplementation>();
				mInstance._DestroyCallBack   = OnDestroyCallBack;
			}

			return mInstance;
		}
	}
	
	private static void OnDestroyCallBack()
	{
		mInstance = null;
	}
}
