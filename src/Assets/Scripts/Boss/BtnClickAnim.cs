/*
 * Gives a sprite button press feedback through Unity mouse events, in one of three styles. The
 * styles are scaling 0.2 above normalScale, swapping to btnSprites[0] when hovered or pressed and
 * btnSprites[1] otherwise, or showing clickBg. Enter and down apply the pressed look; release over
 * the button and exit restore it. These mouse events need a collider on this object.
 */
using UnityEngine;

public class BtnClickAnim : MonoBehaviour {

	public BtnClickStyle clickStyle;
	public GameObject clickBg;
	public Sprite[] btnSprites;
	/// <summary>
	/// This is the resting scale for the Default style; the hovered size adds 0.2, so a scale of 1
	/// becomes 1.2.
	/// </summary>
	public float normalScale = 1;

	/// <summary>
	/// 鼠标放到按钮上
	/// </summary>
	void OnMouseEnter(){
		switch (clickStyle) {
		case BtnClickStyle.Default:
			transform.localScale = new Vector3 (normalScale + 0.2f, normalScale + 0.2f, 1);
			break;
		case BtnClickStyle.ChangeImg:
			gameObject.GetComponent <SpriteRenderer> ().sprite = btnSprites [0];
			break;
		case BtnClickStyle.AddBg:
			clickBg.SetActive (true);
			break;
		default:
			break;
		}
	}

	void OnMouseDown(){
		switch (clickStyle) {
		case BtnClickStyle.Default:
			transform.localScale = new Vector3 (normalScale + 0.2f, normalScale + 0.2f, 1);
			break;
		case BtnClickStyle.ChangeImg:
			gameObject.GetComponent <SpriteRenderer> ().sprite = btnSprites [0];
			break;
		case BtnClickStyle.AddBg:
			clickBg.SetActive (true);
			break;
		default:
			break;
		}
	}

	void OnMouseUpAsButton(){
		switch (clickStyle) {
		case BtnClickStyle.Default:
			transform.localScale = new Vector3 (normalScale, normalScale, 1);
			break;
		case BtnClickStyle.ChangeImg:
			gameObject.GetComponent <SpriteRenderer> ().sprite = btnSprites [1];
			break;
		case BtnClickStyle.AddBg:
			clickBg.SetActive (false);
			break;
		default:
			break;
		}
	}

	void OnMouseExit(){
		switch (clickStyle) {
		case BtnClickStyle.Default:
			transform.localScale = new Vector3 (normalScale, normalScale, 1);
			break;
		case BtnClickStyle.ChangeImg:
			gameObject.GetComponent <SpriteRenderer> ().sprite = btnSprites [1];
			break;
		case BtnClickStyle.AddBg:
			clickBg.SetActive (false);
			break;
		default:
			break;
		}
	}
}
