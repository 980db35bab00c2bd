/*
 * Unity's EventSystem calls the five pointer handlers on this component. Each forwards the object
 * it sits on to the matching delegate, doing nothing while that delegate is null. Get reuses an
 * existing listener or adds one, so callers on the same object share one set of delegates, and
 * assigning onClick with = replaces any earlier callback.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 挂在界面物体上，把指针事件转成回调
/// </summary>
public class GameTriggerListener : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler {
	public EventTriggerListener.VoidDelegate onDown;
	public EventTriggerListener.VoidDelegate onEnter;
	public EventTriggerListener.VoidDelegate onExit;
	public EventTriggerListener.VoidDelegate onUp;
	public EventTriggerListener.VoidDelegate onClick;

	/// <summary>
	/// 取物体上的监听组件，没有就加一个
	/// </summary>
	public static GameTriggerListener Get(GameObject go) {
		GameTriggerListener listener = go.GetComponent<GameTriggerListener>();
		if (listener == null) {
			listener = go.AddComponent<GameTriggerListener>();
		}
		return listener;
	}

	public void OnPointerDown(PointerEventData eventData) {
		if (onDown != null) {
			onDown(gameObject);
		}
	}

	public void OnPointerUp(PointerEventData eventData) {
		if (onUp != null) {
			onUp(gameObject);
		}
	}

	public void OnPointerEnter(PointerEventData eventData) {
		if (onEnter != null) {
			onEnter(gameObject);
		}
	}

	public void OnPointerExit(PointerEventData eventData) {
		if (onExit != null) {
			onExit(gameObject);
		}
	}

	public void OnPointerClick(PointerEventData eventData) {
		if (onClick != null) {
			onClick(gameObject);
		}
	}
}
