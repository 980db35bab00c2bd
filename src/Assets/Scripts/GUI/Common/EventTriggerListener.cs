using UnityEngine;

/// <summary>
/// 界面事件回调的委托类型（GameTriggerListener 的 onDown/onUp... 使用）
/// </summary>
public class EventTriggerListener {
	public delegate void VoidDelegate(GameObject go);
}
