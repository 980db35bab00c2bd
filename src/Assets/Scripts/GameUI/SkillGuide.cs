/*
 * Runs a tap tutorial for the one skill button chosen by tipSkill (2, 5, 8 or 9). initInfo hides
 * that button's icon and places the finger on it. clickSkill restores the icon and moves the
 * finger to the next button. clickSkillUp then ends the guide by destroying the shared guide
 * background and this overlay. For tip 9, releasing instead moves on to a full-screen step that
 * clickSkillBig closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillGuide : MonoBehaviour {

	public GameObject		finger;
	public Image			skill3Icon;
	public Image			skill2Icon;
	public Image			skill1Icon;
	public Image			skillBig;
	int						tipSkill;

	/// <summary>
	/// 初始化提示技能指引
	/// </summary>
	/// <param name="tipSkill">Tip skill.</param>
	public void initInfo(int tipSkill){
		this.tipSkill = tipSkill;
		// Tips 5 and 9 start on the same button. The finger positions cycle 5→8→2→5, because each
		// tip's press target is the next tip's starting position.
		if (tipSkill.Equals (5)) {
			finger.GetComponent<RectTransform> ().localPosition = new Vector3 (414, -307, 0);
			skill1Icon.gameObject.SetActive(false);
		} else if (tipSkill.Equals (8)) {
			finger.GetComponent<RectTransform> ().localPosition = new Vector3 (435, -211, 0);
			skill2Icon.gameObject.SetActive (false);
		} else if (tipSkill.Equals (2)) {
			finger.GetComponent<RectTransform> ().localPosition = new Vector3 (523, -181, 0);
			skill3Icon.gameObject.SetActive (false);
		} else if (tipSkill.Equals (9)) {
			finger.GetComponent<RectTransform> ().localPosition = new Vector3 (414, -307, 0);
			skill1Icon.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// 点击技能之后更换标记
	/// </summary>
	public void clickSkill(){
		if (tipSkill.Equals (5)) {
			skill1Icon.gameObject.SetActive (true);
			skill2Icon.gameObject.SetActive (false);
			finger.GetComponent<RectTransform> ().localPosition = new Vector3 (435, -211, 0);
		} else if (tipSkill.Equals (8)) {
			skill2Icon.gameObject.SetActive (true);
			skill3Icon.gameObject.SetActive (false);
			finger.GetComponent<RectTransform> ().localPosition = new Vector3 (523, -181, 0);
		} else if (tipSkill.Equals (2)) {
			skill3Icon.gameObject.SetActive (true);
			skill1Icon.gameObject.SetActive (false);
			finger.GetComponent<RectTransform> ().localPosition = new Vector3 (414, -307, 0);
		} else if (tipSkill.Equals (9)) {
			skill1Icon.gameObject.SetActive(true);
			skill2Icon.gameObject.SetActive (false);
			finger.GetComponent<RectTransform> ().localPosition = new Vector3 (435, -211, 0);
		}
	}

	/// <summary>
	/// 技能抬起
	/// </summary>
	public void clickSkillUp(){
		if (tipSkill.Equals (5)) {
			// The guide background belongs to GameSceneManager and is removed together with this
			// overlay.
			Destroy (GameSceneManager.Instance.guideBg);
			Destroy (this.gameObject);
		} else if (tipSkill.Equals (8)) {
			Destroy (GameSceneManager.Instance.guideBg);
			Destroy (this.gameObject);
		} else if (tipSkill.Equals (2)) {
			Destroy (GameSceneManager.Instance.guideBg);
			Destroy (this.gameObject);
		} else if (tipSkill.Equals (9)) {
			// This is the second step for tip 9: the guide stays open, skillBig is hidden and the
			// finger moves to the full-screen target at (523, -67).
			skill2Icon.gameObject.SetActive (true);
			skillBig.gameObject.SetActive (false);
			finger.GetComponent<RectTransform> ().localPosition = new Vector3 (523, -67, 0);
		}
	}

	/// <summary>
	/// 技能全屏点击
	/// </summary>
	public void clickSkillBig(){
		Destroy (GameSceneManager.Instance.guideBg);
		Destroy (this.gameObject);
	}

}
