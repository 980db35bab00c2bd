/*
 * A guide button that sets the "RoleUpTip" flag, opens the pooled RoleUpTip panel beside itself
 * with the stored RoleView, and then destroys itself. initInfo must run first so the panel gets a
 * view.
 */
using UnityEngine;

public class RoleUpClickGuide : MonoBehaviour {		

	//创建引用
	private RoleView roleView;
	
	//初始化信息
	public void initInfo(RoleView roleView)
	{
		this.roleView = roleView;
	}

	public void OnButtonClick()
	{
		// RoleUpTip.initInfo checks this key and then deletes it.
		PlayerPrefs.SetInt("RoleUpTip" , 1);
		
		Singleton<MapPrefabPoolManager>.Instance.addPool("RoleUpTip");
		GameObject roleUpTip = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn ("RoleUpTip").gameObject;
		roleUpTip.transform.parent = this.transform.parent;
		roleUpTip.GetComponent<RectTransform>().localScale = new Vector3 (1, 1, 1);
		roleUpTip.GetComponent<RectTransform>().localPosition = new Vector3(0 , 0 , 0);
		roleUpTip.GetComponent<RoleUpTip>().initInfo(roleView);
		
		Destroy(this.gameObject);
	}
}
