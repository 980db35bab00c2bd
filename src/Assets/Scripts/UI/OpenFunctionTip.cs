/*
 * Shows a panel announcing a newly opened feature or skill. initInfo sets the title, description
 * and icon by type. After 1.5 s it creates an OpenBtnPrefab as a child and hands it this
 * component, so the button can call back. OnButtonClick acts on the type: type 0 opens the lottery
 * panel, type 1 enters the gold level or asks for payment, and other types open the skill view.
 * DestroyTip refreshes the map manager and removes the panel.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;

public class OpenFunctionTip : MonoBehaviour
{
	public Image title;
	public Image desc;
	public Image btnIcon;
	private GameObject openBtn;
	private MapManager mapManager;
	private OpenFunctionTip functionTip;
	private int type;

	public void initInfo(int type, MapManager mapManager)
	{
		this.mapManager = mapManager;
		this.type = type;
		// This is the same component as this; it is passed to the button, which calls
		// OnButtonClick and DestroyTip on it.
		this.functionTip = this.gameObject.GetComponent<OpenFunctionTip>();
		if (type.Equals(0))
		{
			this.title.sprite = Resources.Load<SpriteRenderer>("Prefab/openTip/open_new_function").sprite;
			this.desc.sprite = Resources.Load<SpriteRenderer>("Prefab/openTip/level_lottery").sprite;
			this.btnIcon.sprite = Resources.Load<SpriteRenderer>("Prefab/openTip/btn_lottery").sprite;
		}
		else if (type.Equals(1))
		{
			this.title.sprite = Resources.Load<SpriteRenderer>("Prefab/openTip/open_new_function").sprite;
			this.desc.sprite = Resources.Load<SpriteRenderer>("Prefab/openTip/level_gold").sprite;
			this.btnIcon.sprite = Resources.Load<SpriteRenderer>("Prefab/openTip/btn_gold_level").sprite;
		}
		else
		{
			this.title.sprite = Resources.Load<SpriteRenderer>("Prefab/openTip/open_new_skill").sprite;
			// Skill types build the description and icon paths from the number, for example
			// skill_desc_4 and skill4 for type 4.
			this.desc.sprite = Resources.Load<SpriteRenderer>("Prefab/openTip/skill_desc_" + type).sprite;
			this.btnIcon.sprite = Resources.Load<SpriteRenderer>("Prefab/taskPrefab/skill" + type).sprite;
		}
		base.StartCoroutine(this.moveOpenBtn());
	}

	private IEnumerator moveOpenBtn()
	{
		// The delay lets the title and description show before the button appears.
		yield return new WaitForSeconds(1.5f);
		this.openBtn = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefab/MapPool/OpenBtnPrefab"), Vector3.zero, Quaternion.identity);
		this.openBtn.transform.parent = base.transform;
		// The position and zero scale match where OpenBtnPrefab.doMove starts: it scales up from
		// zero and later lerps from (-3,-3).
		this.openBtn.GetComponent<RectTransform>().localPosition = new Vector3(-3f, -3f, -1f);
		this.openBtn.GetComponent<RectTransform>().localScale = new Vector3(0f, 0f, 0f);
		// This runs after parenting, so the local positions used in doMove are relative to this
		// panel.
		this.openBtn.GetComponent<OpenBtnPrefab>().initInfo(this.type, this.functionTip);
	}

	public void OnButtonClick()
	{
		SoundManager.getInstance().Play(SoundInfo.getMusicName(3));
		if (this.type.Equals(0))
		{
			// The lottery panel goes under this panel's parent, so it stays on screen after this
			// object is destroyed.
			Singleton<MapPrefabPoolManager>.Instance.addPool("LotteryTip");
			GameObject lotteryTip = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("LotteryTip").gameObject;
			lotteryTip.transform.parent = base.transform.parent;
			lotteryTip.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
			lotteryTip.GetComponent<RectTransform>().localPosition = Vector3.zero;
			lotteryTip.GetComponent<Lotterydiamond>().initInfo(this.mapManager);
			UnityEngine.Object.Destroy(base.gameObject);
		}
		else if (this.type.Equals(1))
		{
			MapManager.canTouch = true;
			// A run needs a count above 1. For example, 3 becomes 2, the gold-level flag is set,
			// and GameScene loads. A count of 1 or 0 goes to pay(3) instead.
			if (PlayerPrefs.GetInt("GoldLevelTimes") > 1)
			{
				PlayerPrefs.SetInt("GoldLevelTimes", PlayerPrefs.GetInt("GoldLevelTimes") - 1);
				PlayerPrefs.SetInt("IsGoldLevel", 1);
				PlayerPrefs.SetString("LastScene", "MapScene");
				Application.LoadLevel("GameScene");
			}
			else
			{
				GameManager.getPayInstance().pay(3);
			}
		}
		else
		{
			// The skill branch does not destroy this panel itself; OpenBtnPrefab.OnButtonClick
			// calls DestroyTip right after.
			if (PlayerPrefs.GetInt("ShowSkillNew") != 0)
			{
				PlayerPrefs.SetInt("ShowSkillNew", 0);
			}
			this.mapManager.dealPayTip();
			Singleton<MapPrefabPoolManager>.Instance.addPool("SkillView");
			GameObject skillView = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("SkillView").gameObject;
			// SkillView is placed two levels up, above this panel's parent.
			skillView.transform.parent = base.transform.parent.parent;
			skillView.GetComponent<RectTransform>().localPosition = Vector3.zero;
			skillView.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
			skillView.GetComponent<SkillViewManager>().initInfo();
		}
	}

	/// <summary>
	/// Reached from the button, either on a click or after its auto-close timer. The child button
	/// is destroyed along with this object.
	/// </summary>
	public void DestroyTip()
	{
		this.mapManager.dealPayTip();
		this.mapManager.buttonManager.updateBtnInfo();
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
