/*
 * Shows the running combo count from NPCDispense while a combo is active, and scores the combo
 * when it ends. Update polls NPCDispense.DH_start and DH_count. Each new count is drawn with
 * drawNum and starts a 0.2 s pulse of animPart. When DH_start turns false, a nonzero count goes to
 * GameSceneManager as task progress for task type 5. A count above 10 also adds 100 score, which
 * is reported for task type 6, and then count resets to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ComboController : UIBehaviour {

	/// <summary>
	/// comboNums[0] holds the ones digit, [1] the tens and [2] the hundreds. sprites is indexed by
	/// digit value, so it needs ten entries.
	/// </summary>
	public Image[] comboNums;
	public GameObject animPart;
	public Sprite[] sprites;
	private float updateTime;
	/// <summary>
	/// Holds the last count drawn, which is also the value scored when the combo ends.
	/// </summary>
	private int count;
	bool startAnim1 = false;

	/// <summary>
	/// Draws the num.
	/// </summary>
	/// <param name="num">Number.</param>
	public void drawNum(int num){
		// The ones digit's centre sits at half its width, so its left edge is at x 0. The tens
		// digit's right edge sits at 0, and the hundreds digit sits just left of the tens, so
		// digits grow leftward.
		if (num < 10) {
			comboNums [0].gameObject.SetActive (true);
			comboNums [1].gameObject.SetActive (false);
			comboNums [2].gameObject.SetActive (false);
			comboNums [0].GetComponent <Image> ().sprite = sprites [num];
			comboNums [0].GetComponent <RectTransform> ().localPosition = 
				new Vector3 (
				comboNums [0].GetComponent <Image> ().sprite.rect.width / 2,
				comboNums [0].GetComponent <RectTransform> ().localPosition.y,
				comboNums [0].GetComponent <RectTransform> ().localPosition.z);
		} else if (num < 100) {
			comboNums [0].gameObject.SetActive (true);
			comboNums [1].gameObject.SetActive (true);
			comboNums [2].gameObject.SetActive (false);
			// For example, 47 gives a tens digit of 4 and a ones digit of 7.
			comboNums [1].GetComponent <Image> ().sprite = sprites [num / 10];
			comboNums [0].GetComponent <Image> ().sprite = sprites [num % 10];
			comboNums [0].GetComponent <RectTransform> ().localPosition = 
				new Vector3 (
					comboNums [0].GetComponent <Image> ().sprite.rect.width / 2,
					comboNums [0].GetComponent <RectTransform> ().localPosition.y,
					comboNums [0].GetComponent <RectTransform> ().localPosition.z);
			comboNums [1].GetComponent <RectTransform> ().localPosition = 
				new Vector3 (
					-comboNums [1].GetComponent <Image> ().sprite.rect.width / 2,
					comboNums [1].GetComponent <RectTransform> ().localPosition.y,
					comboNums [1].GetComponent <RectTransform> ().localPosition.z);
		} else if (num < 1000) {
			comboNums [0].gameObject.SetActive (true);
			comboNums [1].gameObject.SetActive (true);
			comboNums [2].gameObject.SetActive (true);
			// For example, 305 gives 3, then (305 % 100) / 10 = 0, then 5.
			comboNums [2].GetComponent <Image> ().sprite = sprites [num / 100];
			comboNums [1].GetComponent <Image> ().sprite = sprites [(num % 100) / 10];
			comboNums [0].GetComponent <Image> ().sprite = sprites [(num % 100) % 10];
			comboNums [0].GetComponent <RectTransform> ().localPosition = 
				new Vector3 (
					comboNums [0].GetComponent <Image> ().sprite.rect.width / 2,
					comboNums [0].GetComponent <RectTransform> ().localPosition.y,
					comboNums [0].GetComponent <RectTransform> ().localPosition.z);
			comboNums [1].GetComponent <RectTransform> ().localPosition = 
				new Vector3 (
					-comboNums [1].GetComponent <Image> ().sprite.rect.width / 2,
					comboNums [1].GetComponent <RectTransform> ().localPosition.y,
					comboNums [1].GetComponent <RectTransform> ().localPosition.z);
			// The hundreds centre is the tens x minus half the combined tens and hundreds widths.
			// With tens 20 wide at -10 and hundreds 30 wide, this gives -35, which spans -50 to
			// -20 and touches the tens digit.
			comboNums [2].GetComponent <RectTransform> ().localPosition = 
				new Vector3 (
					-(comboNums [1].GetComponent <Image> ().sprite.rect.width + comboNums [2].GetComponent <Image> ().sprite.rect.width) / 2
					+ comboNums [1].GetComponent <RectTransform> ().localPosition.x,
					comboNums [2].GetComponent <RectTransform> ().localPosition.y,
					comboNums [2].GetComponent <RectTransform> ().localPosition.z);
		} else {
			// Counts of 1000 or more are shown capped at 999.
			comboNums [0].gameObject.SetActive (true);
			comboNums [1].gameObject.SetActive (true);
			comboNums [2].gameObject.SetActive (true);
			comboNums [2].GetComponent <Image> ().sprite = sprites [9];
			comboNums [1].GetComponent <Image> ().sprite = sprites [9];
			comboNums [0].GetComponent <Image> ().sprite = sprites [9];
			comboNums [0].GetComponent <RectTransform> ().localPosition = 
				new Vector3 (
					comboNums [0].GetComponent <Image> ().sprite.rect.width / 2,
					comboNums [0].GetComponent <RectTransform> ().localPosition.y,
					comboNums [0].GetComponent <RectTransform> ().localPosition.z);
			comboNums [1].GetComponent <RectTransform> ().localPosition = 
				new Vector3 (
					-comboNums [1].GetComponent <Image> ().sprite.rect.width / 2,
					comboNums [1].GetComponent <RectTransform> ().localPosition.y,
					comboNums [1].GetComponent <RectTransform> ().localPosition.z);
			comboNums [2].GetComponent <RectTransform> ().localPosition = 
				new Vector3 (
					-(comboNums [1].GetComponent <Image> ().sprite.rect.width + comboNums [2].GetComponent <Image> ().sprite.rect.width) / 2
					+ comboNums [1].GetComponent <RectTransform> ().localPosition.x,
					comboNums [2].GetComponent <RectTransform> ().localPosition.y,
					comboNums [2].GetComponent <RectTransform> ().localPosition.z);
		}
	}

	/// <summary>
	/// 检测分享打击达成
	/// </summary>
	void Update(){
		if (NPCDispense.DH_start) {
			// The number is redrawn only when the count changes, and each redraw restarts the
			// pulse from time 0.
			if (count != NPCDispense.DH_count) {
				count = NPCDispense.DH_count;	
				drawNum (NPCDispense.DH_count);
				startAnim1 = true;
				updateTime = 0;
			}
			if (startAnim1) {
				updateTime += Time.deltaTime;
				if (updateTime < 0.1f) {
					// The pulse grows to scale (2, 1.5) at 0.1 s and shrinks back to 1 by 0.2 s;
					// at 0.05 s the scale is (1.5, 1.25).
					animPart.GetComponent <RectTransform> ().localScale = new Vector3 (updateTime * 10 + 1, updateTime * 5 + 1, 1);
				} else if (updateTime < 0.2f) {
					animPart.GetComponent <RectTransform> ().localScale = new Vector3 ((float)((0.2 - updateTime) * 10 + 1), (float)((0.2 - updateTime) * 5 + 1), 1);
				} else {
					startAnim1 = false;
				}
			}
		} else {
			// This runs once per combo end, because count is zeroed after scoring.
			if (count > 0) {
				// Task type 5 gets the combo size as progress; task type 6 gets 100 when the combo
				// exceeded 10.
				if (Singleton<GameSceneManager>.Instance.taskInfo.Type.Equals (5)) {
					Singleton<GameSceneManager>.Instance.updateTaskProgress (count, 0);
				}
				if (count > 10) {
					Singleton<GameSceneManager>.Instance.addScore (100);
					if (Singleton<GameSceneManager>.Instance.taskInfo.Type.Equals (6)) {
						Singleton<GameSceneManager>.Instance.updateTaskProgress (100, 0);
					}
				}
				count = 0;
			}
		}
	}
}
