/// <summary>
/// 一局的结果，GameSceneManager 填写，结算界面读取
/// </summary>
public class ResultInfo {
	public bool IsWin { get; set; }
	public int RewardGold { get; set; }
	public int RewardScore { get; set; }
	public int RewardManual { get; set; }   //奖励体力
	/// <summary>
	/// PropIds and PropNums start null; nothing here allocates them.
	/// </summary>
	public int[] PropIds { get; set; }
	public int[] PropNums { get; set; }
}
