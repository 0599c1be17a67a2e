/*
 * Relays game events to subscribers: a caller passes an eGameEventType to OnEventCalled, which
 * invokes the one delegate field matching that value, and other systems attach their handlers to
 * those public fields. GameEventHandler creates and caches this component, and it sets
 * _DestroyCallBack so that destroying this object clears that cache.
 */
using UnityEngine;

// this is just to notify other systems of the various events happening in game
public class GameEventHandlerImplementation : MonoBehaviour
{
	public delegate void InternalCallBack();

	/// <summary>
	/// Each field is a multicast delegate: += adds a handler, as GameplayHandlerImplementation
	/// does, while assigning with = replaces every handler already attached.
	/// </summary>
	public InternalCallBack 		_GameStarted 			= null;
	public InternalCallBack 		_Continue 				= null;
	public InternalCallBack 		_GameOver 				= null;
	public	InternalCallBack		_OnlyPlayerLeft 		= null;
	public	InternalCallBack		_TutorialPause 			= null;
	public	InternalCallBack		_TutorialResume 		= null;
	public InternalCallBack 		_GamePause 				= null;
	public InternalCallBack 		_GameResume 			= null;
	public InternalCallBack 		_GameRestart 			= null;
	public InternalCallBack 		_NextLevel 				= null;
	public InternalCallBack 		_GotoMenu 				= null;

	//called when a new game event has been called in game.

	public void OnEventCalled( eGameEventType pEventType )
	{
		// A field with no handlers is null, so each case checks before invoking; a value without a
		// case falls to default and does nothing.
		switch( pEventType )
		{
		case eGameEventType.GameEvent_Started:

			if( _GameStarted != null )
				_GameStarted();

			break; 
		case eGameEventType.GameEvent_Continue:

			if( _Continue != null )
				_Continue();

			break; 
		case eGameEventType.GameEvent_GameOver:

			if( _GameOver != null )
				_GameOver();

			break;
		case eGameEventType.GameEvent_OnlyPlayerLeft:

			if( _OnlyPlayerLeft != null )
				_OnlyPlayerLeft();
			
			break;
		case eGameEventType.GameEvent_TutorialPause:

			if( _TutorialPause != null )
				_TutorialPause();

			break;
		case eGameEventType.GameEvent_TutorialResume:

			if( _TutorialResume != null )
				_TutorialResume();

			break;
		case eGameEventType.GameEvent_GamePaused:

			if( _GamePause != null )
				_GamePause();

			break;
		case eGameEventType.GameEvent_GameResumed:

			if( _GameResume != null )
				_GameResume();

			break;
		case eGameEventType.GameEvent_GameRestart:

			if( _GameRestart != null )
				_GameRestart();

			break;
		case eGameEventType.GameEvent_NextLevel:
		
			if( _NextLevel != null )
				_NextLevel();

			break;
		case eGameEventType.GameEvent_GotoMenu:

			if( _GotoMenu != null )
				_GotoMenu();
			
			break;
		default:

			break;
		}
	}

	// ==================================================  INTERNAL  =================

	public delegate void DestroyCallBack();

	public DestroyCallBack 				 _DestroyCallBack = null;

	// called on destruction of the object
	
	void OnDestroy()
	{
		// Null unless GameEventHandler set it; when set, it clears that class's cached instance so
		// the next Instance access builds a fresh object.
		if( _DestroyCallBack != null )
			_DestroyCallBack();
	}
}
