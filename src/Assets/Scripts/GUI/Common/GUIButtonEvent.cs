/*
 * Tracks the pointer state of a UI element: Start registers five handlers with GameTriggerListener
 * for this object, and each handler updates isTouch and touchState. In bounce style, down and
 * enter scale the element up to 1.2 on x and y, and up and exit set it back to 1.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GUIButtonEvent : UIBehaviour {

	public bool isTouch;
	
	public TouchState touchState = TouchState.none;
	
	public ClickStyle style;

	/// <summary>
	/// Nothing below changes until this registration has run, because the handlers are only reached
	/// through the listener's callbacks.
	/// </summary>
	void Start (){
		GameTriggerListener.Get(gameObject).onDown = OnButtonDown;
		GameTriggerListener.Get(gameObject).onEnter = OnButtonEnter;
		
		GameTriggerListener.Get(gameObject).onExit = OnButtonExit;
		GameTriggerListener.Get(gameObject).onUp = OnButtonUp;
		
		GameTriggerListener.Get(gameObject).onClick = OnButtonClick;
	}

	private void OnButtonDown(GameObject btn){
		isTouch = true;
		touchState = TouchState.Down;
		if(style == ClickStyle.bounce){//按钮点击缩放效果
			gameObject.GetComponent<RectTransform>().localScale = new Vector3(1.2f,1.2f,1f);
		}

	}
	
	/// <summary>
	/// Only touchState changes here. isTouch and the scale stay as the down, up, enter or exit
	/// handler last left them.
	/// </summary>
	private void OnButtonClick(GameObject btn){
		touchState = TouchState.Click;
	}

	private void OnButtonEnter(GameObject btn){
		isTouch = true;
		touchState = TouchState.Enter;
		if(style == ClickStyle.bounce){//按钮点击缩放效果
			gameObject.GetComponent<RectTransform>().localScale = new Vector3(1.2f,1.2f,1f);
		}
	}
	
	private void OnButtonUp(GameObject btn){
		isTouch = false;
		touchState = TouchState.Up;
		if(style == ClickStyle.bounce){//按钮点击缩放效果
			gameObject.GetComponent<RectTransform>().localScale = new Vector3(1f,1f,1f);
		}
	}
	
	private void OnButtonExit(GameObject btn){
		isTouch = false;
		touchState = TouchState.Exit;
		if(style == ClickStyle.bounce){//按钮点击缩放效果
			gameObject.GetComponent<RectTransform>().localScale = new Vector3(1f,1f,1f);
		}
	}
}
