///按钮样式枚举

public enum BtnClickStyle
{
	Bigger,
	ChangeImg,
	AddBg,
	/// <summary>
	/// Default is an alias with Bigger's value 0, not a separate style.
	/// </summary>
	Default = Bigger
}
