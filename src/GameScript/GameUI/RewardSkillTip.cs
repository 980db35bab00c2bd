/*
 * Shows a rewarded skill's name and icon; a click asks WinTip to show the reward manager, then
 * destroys this tip.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardSkillTip : MonoBehaviour
{
	public Text name;
	public Image icon;

	WinTip winTip;

	public void initInfo(WinTip winTip, SkillInfo info)
	{
		this.winTip = winTip;
		name.text = info.Name;
		// Id 200013 loads skill3.
		icon.sprite = Resources.Load<SpriteRenderer>("Prefab/taskPrefab/"+"skill"+(info.Id-200010)).sprite;
	}

	public void OnButtonClick()
	{
		winTip.showRewardTipManager();
		Destroy(gameObject);
	}
}
