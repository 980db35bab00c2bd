/// <summary>
/// Game state.游戏状态 0正在加载，1加载结束，2menu，3运行状态，4胜利，5失败，6结束，7复活
/// </summary>
public enum GameState
{
	Loading,
	LoadEnd,
	Waiting,
	Playing,
	Win,
	Fail,
	End,
	Rivive,
	/// <summary>
	/// FailResult comes after Rivive and takes the value 8.
	/// </summary>
	FailResult
}
