/// <summary>
/// Game flow events: start, game over, pause and resume, restart, next level, menu.
/// </summary>
public enum eGameEventType {
    GameEvent_Started,
    GameEvent_Continue,
    GameEvent_GameOver,
    GameEvent_OnlyPlayerLeft,
    GameEvent_TutorialPause,
    GameEvent_TutorialResume,
    GameEvent_GamePaused,
    GameEvent_GameResumed,
    GameEvent_GameRestart,
    GameEvent_NextLevel,
    GameEvent_GotoMenu
};
