/// <summary>
/// 音效 id（SoundInfo.getMusicName 的参数）。用 int 常量，既能直接传入也能 (int) 转换
/// </summary>
public static class MusicName {
	/// <summary>
	/// 按钮点击音效
	/// </summary>
	public const int 按钮 = 4;
	public const int SFX_ClickButton = 4;
}
