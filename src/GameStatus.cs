/// <summary>
/// The states GameStatusChange switches on; Resume and Playing act alike.
/// </summary>
public enum GameStatus {
	defaultStatus,
	Playing,
	Resume,
	Pause,
	Restart,
	Delay,
	Clear,
	Failed
}
