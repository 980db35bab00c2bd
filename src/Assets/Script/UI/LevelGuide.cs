/*
 * A tutorial step: enterGame opens the entry tip for level 1, shows the level 1 marker and an
 * arrow at it, then removes this guide. initInfo must first supply the map's LevelLayerManager.
 */
using UnityEngine;

public class LevelGuide : MonoBehaviour {

	LevelLayerManager levelMgr;

	public void initInfo(LevelLayerManager levelMgr){
		this.levelMgr = levelMgr;
	}

	public void enterGame(){
		Singleton<MapPrefabPoolManager>.Instance.addPool("EnterTip");
		GameObject tip = Singleton<MapPrefabPoolManager>.Instance.spawnPool.Spawn("EnterTip").gameObject;
		tip.transform.parent = this.transform.parent.parent;
		tip.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
		tip.GetComponent<RectTransform>().localPosition = Vector3.zero;

		tip.GetComponent<EnterManager>().initInfo(1);

		this.levelMgr.setLevel1 (true);
		this.levelMgr.addArrowDown ();

		Destroy(this.gameObject);
	}
}
