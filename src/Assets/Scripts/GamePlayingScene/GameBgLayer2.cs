/*
 * Skins the middle-ground renderers from Scene[11] to Scene[13] through gameBgManager's parallel
 * zhongjing id and sprite lists; a Scene[13] of 0 hides zhongjing2Obj.
 */
using UnityEngine;

public class GameBgLayer2:MonoBehaviour {
	public SpriteRenderer[] zhongjing1Obj;
	public SpriteRenderer zhongjing2Obj;
	
	public void updateResource(MapItemInfo mapItem){
		if(mapItem.Scene[13] == 0){
			zhongjing2Obj.gameObject.SetActive(false);
		}else{
			zhongjing2Obj.gameObject.SetActive(true);
		}

		// Scene[11] and Scene[12] are matched even when they are 0, unlike Scene[13]; an id that
		// is not in the list leaves that renderer's sprite unchanged.
		for (int i = 0; i< Singleton<GameSceneManager>.Instance.gameBgManager.zhongjingList.Count; i++) {
			if(Singleton<GameSceneManager>.Instance.gameBgManager.zhongjingList[i].Equals(mapItem.Scene[11])){
				zhongjing1Obj[0].sprite = Singleton<GameSceneManager>.Instance.gameBgManager.zhongjingSpriteList[i];
			}
			if(Singleton<GameSceneManager>.Instance.gameBgManager.zhongjingList[i].Equals(mapItem.Scene[12])){
				zhongjing1Obj[1].sprite = Singleton<GameSceneManager>.Instance.gameBgManager.zhongjingSpriteList[i];
			}
			if(Singleton<GameSceneManager>.Instance.gameBgManager.zhongjingList[i].Equals(mapItem.Scene[13]) && mapItem.Scene[13] != 0){
				zhongjing2Obj.sprite = Singleton<GameSceneManager>.Instance.gameBgManager.zhongjingSpriteList[i];
			}
		}
	}
}
