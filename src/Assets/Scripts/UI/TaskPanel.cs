/*
 * Fills a task row with an icon, a description and an "n/total" progress count; initInfo must run
 * before updateInfo, which reuses the total stored there.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskPanel : MonoBehaviour
{
//图标
public Image icon;
//描述信息
public Text desc;
//完成情况
public Text info;
//总数
private int total;

public void initInfo(TaskInfo taskInfo)
{
	icon.sprite = Resources.Load<SpriteRenderer>("Prefab/taskPrefab/"+taskInfo.IconPath).sprite;

	if(taskInfo.Type.Equals((int)TaskTipType.CooperateSkill))
	{
		icon.GetComponent<RectTransform>().sizeDelta = new Vector2(60, 60);
	}
	desc.text = taskInfo.Desc;
	// Only the first Amounts entry sets the target count.
	total = taskInfo.Amounts[0];
	info.text = "0" + "/" + total;
}


public  void updateInfo(int currentNum)
{
	info.text = currentNum+"/"+total;
}

}
