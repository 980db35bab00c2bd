/*
 * Fills the left info panel of the skill screen from the parsed skill description table, looking
 * entries up by id. It also records the shown id on SkillViewManager so that the Play button
 * demonstrates the same skill.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

public class SkillLeftPart : MonoBehaviour {

	public Text				skill_desc;				//技能简介
	public Text				info0;					//技能消耗
	public Text				info1;					//冷却时间
	public Text				skill_next_desc;		//技能进阶提示
	public Text				name_text;				//技能名称
	private SkillDescInfo	descInfo;

	private SkillViewManager skillViewManager;


	public Image roleImg;
	public void initInfo(SkillViewManager skillViewManager,int skillId)
	{

		this.skillViewManager = skillViewManager;


		// Only the saved values 1 and 3 swap the portrait; any other value keeps the prefab's
		// sprite.
		if (PlayerPrefs.GetInt ("AngleResourse").Equals (1)) {
			roleImg.sprite = Resources.Load<SpriteRenderer> ("Prefab/role_img_1").sprite;
		} else if (PlayerPrefs.GetInt ("AngleResourse").Equals (3)) {
			roleImg.sprite = Resources.Load<SpriteRenderer> ("Prefab/role_img_3").sprite;
		}

		showDefaultSkill (skillId);

	}

	//播放点击开启播放界面
	public void PlayClick(){


		skillViewManager.PlayClick ();


	}

	/// <summary>
	/// 展示默认技能：零技能
	/// </summary>
	public void showDefaultSkill(int skillId){

		// PlayClick reads this id to choose which skill to demonstrate.
		skillViewManager.currentSkillId = skillId;
		descInfo = getDescInfo (skillId);
		//设置技能名
		name_text.text = descInfo.Name;
		//设置技能描述
		skill_desc.text = descInfo.Desc + "<color=#ffff00>" + descInfo.HurtDesc +"</color>" ;
		//设置技能消耗
		info0.text = "消耗怒气:" + descInfo.Energy;
		//冷却时间
		info1.text = "冷却时间:" + descInfo.CdTime + "秒";
		//技能进阶提示
		if (descInfo.Skill1_id > 0)
			skill_next_desc.text = descInfo.Name + "可进阶为" + getDescInfo (descInfo.Skill1_id).Name;
		else
			skill_next_desc.text = string.Empty;

	}

	//通过技能id获取技能信息
	private SkillDescInfo	getDescInfo(int id){
		// Linear scan of the table that ReadConfigureInfo.ParserSkillDescInfo fills; returns null
		// when no id matches.
		for(int i=0; i<ReadConfigureInfo._skillDescInfos.Length; i++)
		{
			if(id == ReadConfigureInfo._skillDescInfos[i].Id)
			{
				return ReadConfigureInfo._skillDescInfos [i];
			}
		}
		return null;
	}

}
