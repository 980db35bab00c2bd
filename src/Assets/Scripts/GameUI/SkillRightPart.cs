/*
 * Sets up the list of unlocked skills on the right of the skill screen and routes its button taps.
 * After one frame, initInfo compares the unlock level of each of four gated skills with the saved
 * OpenLevelId. A locked skill shows its cover and the required level as one or two digit sprites,
 * while a skill unlocking exactly at that level gets the shared new tag. Each tap moves the
 * highlight onto its button and asks SkillViewManager to show that skill's description by id.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

//右边已解锁技能列表
public class SkillRightPart : MonoBehaviour {

	private SkillViewManager skillViewManager;

	//按钮闪烁光
	public GameObject		currentLight;

	public GameObject		newTag;
	//关闭技能2
	public GameObject		close2Obj;
	//关闭技能5
	public GameObject		close5Obj;
	//关闭技能8
	public GameObject		close8Obj;
	//关闭技能9
	public GameObject		close9Obj;
	public Image[]			open2Levels;
	public Image[]			open5Levels;
	public Image[]			open8Levels;
	public Image[]			open9Levels;
	public Sprite[]			levelSprites;
	public IEnumerator initInfo(SkillViewManager skillViewManager){

		this.skillViewManager = skillViewManager;

		// Returning 0 yields for one frame, so the lock state is applied on the frame after
		// SkillViewManager starts this coroutine.
		yield return 0;

		//初始化2技能是否开启
		//如果当前关卡小于技能解锁关卡，则技能灰色
		if (ReadConfigureInfo.angleSkills [7].Level > PlayerPrefs.GetInt ("OpenLevelId")) {
			close2Obj.SetActive(true);
			// Levels under 10 show a single digit in the second slot; otherwise the tens and ones
			// fill both slots, so level 15 uses levelSprites[1] and then levelSprites[5].
			if(ReadConfigureInfo.angleSkills [7].Level < 10)
			{
				open2Levels[0].gameObject.SetActive(false);
				open2Levels[1].gameObject.SetActive(true);
				open2Levels[1].sprite = levelSprites[ReadConfigureInfo.angleSkills [7].Level];
			}
			else
			{
				open2Levels[0].gameObject.SetActive(true);
				open2Levels[1].gameObject.SetActive(true);
				open2Levels[0].sprite = levelSprites[ReadConfigureInfo.angleSkills [7].Level/10];
				open2Levels[1].sprite = levelSprites[ReadConfigureInfo.angleSkills [7].Level%10];
			}
		} else {
			if(ReadConfigureInfo.angleSkills[7].Level.Equals (PlayerPrefs.GetInt ("OpenLevelId")))
			{
				// There is only one newTag, so if several skills unlock at the same level, the
				// last one checked in the order 2, 5, 8, 9 keeps it.
				newTag.SetActive (true);
				// The (32, 33) offset moves the tag right and up from the button's cover.
				newTag.transform.localPosition = close2Obj.transform.localPosition + new Vector3 (32, 33, 0);
			}
			close2Obj.SetActive(false);
		}

		//初始化5技能是否开启
		if (ReadConfigureInfo.angleSkills [9].Level > PlayerPrefs.GetInt ("OpenLevelId")) {
			close5Obj.SetActive(true);
			if(ReadConfigureInfo.angleSkills [9].Level < 10)
			{
				open5Levels[0].gameObject.SetActive(false);
				open5Levels[1].gameObject.SetActive(true);
				open5Levels[1].sprite = levelSprites[ReadConfigureInfo.angleSkills [9].Level];
			}
			else
			{
				open5Levels[0].gameObject.SetActive(true);
				open5Levels[1].gameObject.SetActive(true);
				open5Levels[0].sprite = levelSprites[ReadConfigureInfo.angleSkills [9].Level/10];
				open5Levels[1].sprite = levelSprites[ReadConfigureInfo.angleSkills [9].Level%10];
			}
		} else {
			if(ReadConfigureInfo.angleSkills[9].Level.Equals (PlayerPrefs.GetInt ("OpenLevelId")))
			{
				newTag.SetActive (true);
				newTag.transform.localPosition = close5Obj.transform.localPosition + new Vector3 (32, 33, 0);
			}
			close5Obj.SetActive(false);
		}

		//初始化8技能是否开启
		if (ReadConfigureInfo.angleSkills [11].Level > PlayerPrefs.GetInt ("OpenLevelId")) {
			close8Obj.SetActive(true);
			if(ReadConfigureInfo.angleSkills [11].Level < 10)
			{
				open8Levels[0].gameObject.SetActive(false);
				open8Levels[1].gameObject.SetActive(true);
				open8Levels[1].sprite = levelSprites[ReadConfigureInfo.angleSkills [11].Level];
			}
			else
			{
				open8Levels[0].gameObject.SetActive(true);
				open8Levels[1].gameObject.SetActive(true);
				open8Levels[0].sprite = levelSprites[ReadConfigureInfo.angleSkills [11].Level/10];
				open8Levels[1].sprite = levelSprites[ReadConfigureInfo.angleSkills [11].Level%10];
			}
		} else {
			if(ReadConfigureInfo.angleSkills[11].Level.Equals (PlayerPrefs.GetInt ("OpenLevelId")))
			{
				newTag.SetActive (true);
				newTag.transform.localPosition = close8Obj.transform.localPosition + new Vector3 (32, 33, 0);
			}
			close8Obj.SetActive(false);
		}

		//初始化9技能是否开启
		if (ReadConfigureInfo.angleSkills [12].Level > PlayerPrefs.GetInt ("OpenLevelId")) {
			close9Obj.SetActive(true);
			if(ReadConfigureInfo.angleSkills [12].Level < 10)
			{
				open9Levels[0].gameObject.SetActive(false);
				open9Levels[1].gameObject.SetActive(true);
				open9Levels[1].sprite = levelSprites[ReadConfigureInfo.angleSkills [12].Level];
			}
			else
			{
				open9Levels[0].gameObject.SetActive(true);
				open9Levels[1].gameObject.SetActive(true);
				open9Levels[0].sprite = levelSprites[ReadConfigureInfo.angleSkills [12].Level/10];
				open9Levels[1].sprite = levelSprites[ReadConfigureInfo.angleSkills [12].Level%10];
			}
		} else {
			if(ReadConfigureInfo.angleSkills[12].Level.Equals (PlayerPrefs.GetInt ("OpenLevelId")))
			{
				newTag.SetActive (true);
				newTag.transform.localPosition = close9Obj.transform.localPosition + new Vector3 (32, 33, 0);
			}
			close9Obj.SetActive(false);
		}

	}

	//点击1技能
	public void skill1CLick(){

		// Buttons 1, 4 and 7 have no lock cover, so their highlight positions are fixed
		// coordinates. Skill ids are 200010 plus the button number, so button 4 is 200014.
		currentLight.transform.localPosition = new Vector3 (-122, 161);

		skillViewManager.showLeftSkill (200011);
	}

	//点击2技能
	public void skill2CLick(){

		// Gated buttons take the highlight position from their lock cover object, whether the
		// cover is visible or not.
		currentLight.transform.localPosition = close2Obj.transform.localPosition;

		skillViewManager.showLeftSkill (200012);
	}

	//点击4技能
	public void skill4CLick(){

		currentLight.transform.localPosition = new Vector3 (2.6f,96);

		skillViewManager.showLeftSkill (200014);
	}

	//点击5技能
	public void skill5CLick(){

		currentLight.transform.localPosition = close5Obj.transform.localPosition;

		skillViewManager.showLeftSkill (200015);
	}

	//点击7技能
	public void skill7CLick(){

		currentLight.transform.localPosition = new Vector3 (122, 161);

		skillViewManager.showLeftSkill (200017);
	}

	//点击8技能
	public void skill8CLick(){

		currentLight.transform.localPosition = close8Obj.transform.localPosition;

		skillViewManager.showLeftSkill (200018);
	}

	//点击9技能
	public void skill9CLick(){

		currentLight.transform.localPosition = close9Obj.transform.localPosition;

		skillViewManager.showLeftSkill (200019);
	}

	//关闭按钮
	public void CloseClick(){
		// Closing is delegated so that the manager can despawn every part of the screen.
		skillViewManager.CloseClick ();
	}

}
