/*
 * Shows a short hint chosen by a type code and, on click, opens the character screen. Type 2
 * removes itself after four seconds and asks the map manager to check for pay tips. A click
 * records a guide flag in PlayerPrefs for types 0 and 1, spawns the pooled RoleView, hands it the
 * map manager and destroys this tip.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class RoleTip : MonoBehaviour {		

	//创建地图管理脚本的引用
	private MapManager mapManager;
	//提示的类型
	private int type;

	public Text tipText;
	//初始化信息
	public void initInfo(MapManager mapManager,int type)
	{
		this.mapManager = mapManager;
		this.type = type;
		if(type.Equals(0))
		{
			tipText.text = "大侠,角色是时候提升战力了!";
		}
		else if(type.Equals(1))
		{
			tipText.text = "大侠,多余的装备会自动放进背包哦!";
		}
		else if(type.Equals(2))
		{
			tipText.text = "大侠,角色是时候提升战力了!";
			StartCoroutine(DestroyEvent());
		}
	}
	
	void Update () {
	
	}	

	IEnumerator DestroyEvent()
	{
		// Only type 2 starts this coroutine, so types 0 and 1 stay until clicked.
		yield return new WaitForSeconds(4.0f);

		//看看有无提示
		mapManager.dealPayTip();

		Destroy(this.gameObject);
	}

	//跳转到人物界面
	public void OnButtonClick()
	{
		
		SoundManager.getInstance().Play(SoundInfo.getMusicName(3));
		
		// Type 2 sets no guide flag; other values only open the view.
		if(type.Equals(1))
		{
			PlayerPrefs.SetInt("guideProp" , 1);
		}
		else if(type.Equals(0))
		{
			PlayerPrefs.SetInt("guideRoleUp" , 1);
		}
		
		Singleton<MapPrefabPoolManager>.Instance.addPool("RoleView");
		GameObject roleView = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn ("RoleView").gameObject;
		// The view goes under the grandparent, so it is a sibling of this tip's container rather
		// than a child of it.
		roleView.transform.parent = this.transform.parent.parent;
		roleView.GetComponent<RectTransform>().localPosition = Vector3.zero;
		roleView.GetComponent<RectTransform>().localScale = new Vector3 (1, 1, 1);
		roleView.GetComponent<RoleView>().initInfo(mapManager);
		Destroy(this.gameObject);
	}
}
