/// <summary>
/// Task numbers passed to GameMgr.SetGameTask.
/// </summary>
public enum ETaskResult
{
	eRetry = 0,		// back to the play task after a revive
}
