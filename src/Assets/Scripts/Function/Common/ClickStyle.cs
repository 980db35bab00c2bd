/// <summary>
/// Click style.
/// </summary>
public enum ClickStyle
{
	/// <summary>
	/// Values follow declaration order from 0, so none is 3 and bounce is 4.
	/// </summary>
	Bigger,
	ChangeImg,
	AddBg,
	none,
	bounce
}
