/*
 * Lazily creates a GameObject carrying GameEventHandlerImplementation on first access to Instance
 * and caches it; the component's destroy callback clears the cache, so a later access builds a new
 * one.
 */
using UnityEngine;

public class GameEventHandler
{
	private static GameEventHandlerImplementation mInstance = null;

	public static GameEventHandlerImplementation Instance
	{
		get
		{
			if( mInstance == null )
			{
				GameObject tGameEventMgrObj 	  = new GameObject();
				tGameEventMgrObj.name			  = "GameEventHandlerImplementation";
				mInstance 						  = tGameEventMgrObj.AddComponent<GameEventHandlerImplementation>();
				mInstance._DestroyCallBack 		  = OnDestroyCallBack;
			}

			return mInstance;
		}
	}
	
	private static void OnDestroyCallBack()
	{
		mInstance = null;
	}
}
