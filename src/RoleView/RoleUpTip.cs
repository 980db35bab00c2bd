/*
 * Panel for raising the role's rank with gold. initInfo reads the shared AngleInfo.Angle stats,
 * picks per-rank gains by the "AngleResourse" preference and looks up the gold cost of the next
 * rank. It draws the current rank and the next rank as digit sprites, and hides the next-rank part
 * from rank 100 up. OnUpBtnClick spends gold, raises the rank, redraws and plays an animation that
 * reports the gains through RoleView.showResultTip. Without enough gold it opens the gold purchase
 * tip instead, and clickProtect blocks repeat upgrades while the animation runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class RoleUpTip : MonoBehaviour {		
	//属性引用
	public Image[] currentLevels;

	public Image[] nextLevels;

	public Text attackInfo;

	public Text healthInfo;

	public Text protectInfo;

	public Text addAttack;

	public Text addHealth;

	public Text addProtect;

	public Text needGold;

	public Text currentGold;

	/// <summary>
	/// Indexed directly by a decimal digit, so it must hold the sprites for 0 through 9 in order.
	/// </summary>
	public Sprite[] numSprites;
	//需要消耗的天命值
	private int needmoney;
	//角色章节管理脚本的引用
	private RoleView roleViewScript;

	private RoleUpTip roleUpTip;

	public Image roleImg;

	public GameObject nextPart;


	//每次升级增加的属性值
	private int[] addValue = new int[3];

	//初始化信息
	public void initInfo(RoleView roleViewScript)
	{
		clickProtect = false;

		this.roleViewScript = roleViewScript;

		// This component itself, passed to the RoleUpTipClick prompt so it can trigger the
		// upgrade.
		roleUpTip = this.gameObject.GetComponent<RoleUpTip>();

		attackInfo.text = AngleInfo.Angle.AttackLevel + "";
		
		healthInfo.text = AngleInfo.Angle.Health + "";
		
		protectInfo.text = AngleInfo.Angle.ProtectLevel + "";

		if(PlayerPrefs.GetInt("AngleResourse").Equals(1))
		{
			addValue = new int[]{20,20 ,240};
			roleImg.sprite = Resources.Load<SpriteRenderer>("Prefab/role_img_1").sprite;
		}
		else if(PlayerPrefs.GetInt("AngleResourse").Equals(3))
		{
			addValue = new int[]{40,40 ,480};
			roleImg.sprite = Resources.Load<SpriteRenderer>("Prefab/role_img_3").sprite;
		}

		currentGold.text = AngleInfo.Angle.Gold + "";
		if(AngleInfo.Angle.Rank < 100)
		{
			addAttack.text = addValue[0] + "";
			addProtect.text = addValue[1] + "";
			addHealth.text = addValue[2] + "";
			// The cost is for reaching the next rank, so it is looked up with Rank + 1.
			needmoney = ReadConfigureInfo.getRoleUpNeed(AngleInfo.Angle.Rank + 1);
			if(needmoney > AngleInfo.Angle.Gold)
			{
				needGold.color = ColorUtil._red;
			}
			else
			{
				needGold.color = ColorUtil._white;
			}
			needGold.text = needmoney + "";
			
			// The next rank is drawn with a leading zero below 10. For example, 7 gives sprites 0
			// and 7, and 42 gives 4 and 2. Since Rank < 100 here, the three-digit branch only
			// handles 100, which gives 1, 0 and 0.
			if(AngleInfo.Angle.Rank + 1 < 10)
			{
				nextLevels[0].sprite = numSprites[0];
				nextLevels[1].sprite = numSprites[AngleInfo.Angle.Rank + 1];
				nextLevels[2].gameObject.SetActive(false);
			}
			else if(AngleInfo.Angle.Rank + 1 < 100)
			{
				nextLevels[0].sprite = numSprites[(AngleInfo.Angle.Rank + 1) / 10];
				nextLevels[1].sprite = numSprites[(AngleInfo.Angle.Rank + 1) % 10];
				nextLevels[2].gameObject.SetActive(false);
			}
			else
			{
				nextLevels[0].sprite = numSprites[(AngleInfo.Angle.Rank + 1) / 100];
				nextLevels[1].sprite = numSprites[(AngleInfo.Angle.Rank + 1) % 100 / 10];
				nextLevels[2].sprite = numSprites[((AngleInfo.Angle.Rank + 1) % 100) % 10];
				nextLevels[2].gameObject.SetActive(true);
			}


		}

		else
		{
			addAttack.text = string.Empty;
			addProtect.text = string.Empty;
			addHealth.text = string.Empty;
			needGold.text = "0";
			needGold.color = ColorUtil._white;
			nextPart.SetActive(false);
		}

		// The current rank uses the same digit split. For example, 5 shows 0 and 5, and 123 shows
		// 1, 2 and 3 with the third image enabled.
		if(AngleInfo.Angle.Rank < 10)
		{
			currentLevels[0].sprite = numSprites[0];
			currentLevels[1].sprite = numSprites[AngleInfo.Angle.Rank];
			currentLevels[2].gameObject.SetActive(false);
		}
		else if(AngleInfo.Angle.Rank < 100)
		{
			currentLevels[0].sprite = numSprites[AngleInfo.Angle.Rank / 10];
			currentLevels[1].sprite = numSprites[AngleInfo.Angle.Rank % 10];
			currentLevels[2].gameObject.SetActive(false);
		}
		else
		{
			currentLevels[0].sprite = numSprites[AngleInfo.Angle.Rank / 100];
			currentLevels[1].sprite = numSprites[(AngleInfo.Angle.Rank % 100) / 10];
			currentLevels[2].sprite = numSprites[(AngleInfo.Angle.Rank % 100) % 10];
			currentLevels[2].gameObject.SetActive(true);
		}

		// This is a one-shot prompt. Deleting the key means it appears only once each time
		// RoleUpClickGuide sets the flag.
		if (PlayerPrefs.HasKey("RoleUpTip")&& PlayerPrefs.GetInt("RoleUpTip") > 0)
		{
			PlayerPrefs.DeleteKey("RoleUpTip");
			GameObject tipClick = Instantiate (Resources.Load<GameObject> ("Prefab/MapPool/RoleUpTipClick"), Vector3.zero,
	                                         Quaternion.identity);
			tipClick.transform.parent = this.transform.parent;

			tipClick.transform.localScale = new Vector3 (1, 1, 1);
			
			tipClick.transform.localPosition = Vector3.zero;
			tipClick.GetComponent<RoleUpTipClick> ().initInfo (roleUpTip);
		}
	}

	private bool clickProtect = false;
	//升级操作
	public void OnUpBtnClick()
	{
		// Gold is checked before clickProtect, so a click without enough gold always opens the
		// purchase tip, even during the animation.
		if(AngleInfo.Angle.Gold >= needmoney)
		{
			if(clickProtect)
			{
				return;
			}
			// Spend the gold and raise the rank before refreshing stats and calling initInfo, so
			// the redraw shows the new rank and the cost of the following one.
			AngleInfo.Angle.Gold -= needmoney;

			AngleInfo.Angle.Rank++;

			GamePropManager.Instance.refrashAnglePreprotyInfos();

			initInfo(roleViewScript);
			// This must come after initInfo, because initInfo resets clickProtect to false.
			clickProtect = true;

			roleViewScript.angleInfoScript.initBaseInfo();

			StartCoroutine(doUpAnim());
		}
		else
		{

			Singleton<MapPrefabPoolManager>.Instance.addPool("BuyGoldTip");
			GameObject buyGoldCheck = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn ("BuyGoldTip").gameObject;
			buyGoldCheck.transform.parent = this.transform.parent;
			buyGoldCheck.GetComponent<RectTransform>().localScale = new Vector3 (1, 1, 1);
			buyGoldCheck.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
			buyGoldCheck.GetComponent<BuyGoldTip>().initInfo(2);
		}

		// Set in both branches so the map's top bar refreshes gold and stats.
		MapTopInfo.updateInfo = true;
	}
	
	IEnumerator doUpAnim()
	{
		Singleton<MapPrefabPoolManager>.Instance.addPool("role_up");
		GameObject upAnim = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn ("role_up").gameObject;
		upAnim.transform.parent = this.transform;
		upAnim.GetComponent<RectTransform>().localScale = new Vector3 (1, 1, 1);
		upAnim.GetComponent<RectTransform>().localPosition = new Vector3(-154 , 106);
		yield return new WaitForSeconds(1f);
		// Messages are ordered attack, health, protect, which pairs desc[1] with addValue[2] and
		// desc[2] with addValue[1]. For resource 1 this gives desc[0]+"20", desc[1]+"240" and
		// desc[2]+"20".
		string[] infos = {GlobalManager.desc[0] + addValue[0],GlobalManager.desc[1]+ addValue[2],GlobalManager.desc[2] + addValue[1] };

		roleViewScript.showResultTip(infos,string.Empty);
		yield return new WaitForSeconds(2.5f);
		// The lock is released about 3.5 seconds after the click (1 s + 2.5 s).
		clickProtect = false;
	}

	//关闭下一层
	public void OnCLoseBtnClick()
	{		
		// Returned to the pool rather than destroyed, so a later spawn reuses this object and must
		// call initInfo again.
		Singleton<MapPrefabPoolManager>.Instance.spawnPool.Despawn(this.transform);
	}
}
