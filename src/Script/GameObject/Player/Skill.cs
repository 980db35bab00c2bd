/// <summary>
/// 技能种类 hit砸地 air空中 up冲天 fly 天上
/// </summary>
public enum SKillType
{
	hit,
	air,
	up,
	/// <summary>
	/// The trailing comma is allowed; values run from hit as 0 to fly as 3.
	/// </summary>
	fly,
}
