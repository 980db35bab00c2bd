/*
 * Holds shared text colours and maps an item quality number to its colour. Qualities 2 to 6 each
 * get their own colour; 3 matches _blue_1 and 6 matches _red.
 */
using UnityEngine;

/// <summary>
/// 常用文字颜色
/// </summary>
public class ColorUtil {
	public static Color _red = new Color(1f, 0f, 0f, 1f);
	public static Color _white = new Color(1f, 1f, 1f, 1f);
	public static Color _yellow = new Color(1f, 0.85f, 0f, 1f);
	public static Color _blue_1 = new Color(0f, 0.6f, 1f, 1f);

	/// <summary>
	/// 道具品质颜色：1白 2绿 3蓝 4紫 5橙 6红
	/// </summary>
	public static Color getQualityColor(int quality) {
		switch (quality) {
			case 2:
				return new Color(0f, 1f, 0f, 1f);
			case 3:
				return new Color(0f, 0.6f, 1f, 1f);
			case 4:
				return new Color(0.8f, 0f, 1f, 1f);
			case 5:
				return new Color(1f, 0.5f, 0f, 1f);
			case 6:
				return new Color(1f, 0f, 0f, 1f);
			// Quality 1, and any value outside 2 to 6, such as 0 or 7, falls back to white.
			default:
				return new Color(1f, 1f, 1f, 1f);
		}
	}
}
