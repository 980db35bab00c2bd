///按键状态枚举
using UnityEngine;

/// <summary>
/// Members take values 0 to 5 in order, with none last.
/// </summary>
public enum TouchState
{
	Down,
	Enter,
	Exit,
	Up,
	Click,
	none
}
