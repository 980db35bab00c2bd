/*
 * Skins and shows or hides the layered background renderers from a MapItemInfo's Scene array.
 * Scene[0] to [2] pick zhehzaoObj sprites, [3] to [6] pick qianjingObj sprites, [7] and [8] pick
 * the two single renderers, and [9] picks the sprite shared by both earths. Each pick scans an id
 * list in the scene manager's gameBgManager and takes the sprite at the same position from its
 * parallel sprite list.
 */
using UnityEngine;

public class GameBgLayer1:MonoBehaviour{
	public SpriteRenderer qiangjng_spicalObj;
	public SpriteRenderer qiangjing_bossObj;
	
	public SpriteRenderer[] zhehzaoObj;
	public SpriteRenderer[] qianjingObj;
	public SpriteRenderer[] earths;

	//设置Scene，传入数组的第0、1、2为遮罩frame数组中的下标，3、4、5、6为scene数组中的下标
	public void updateResource(MapItemInfo mapItem){
		// When MapType is 4, the mask and foreground renderers are only hidden, so they keep
		// whatever sprites they had before; in every other case they are shown and re-skinned.
		if(Singleton<GameSceneManager>.Instance.mapInfo.MapType != 4){//去除Boss
			zhehzaoObj[0].gameObject.SetActive(true);
			zhehzaoObj[1].gameObject.SetActive(true);
			zhehzaoObj[2].gameObject.SetActive(true);
			qianjingObj[0].gameObject.SetActive(true);
			qianjingObj[1].gameObject.SetActive(true);
			qianjingObj[2].gameObject.SetActive(true);
			qianjingObj[3].gameObject.SetActive(true);
			// zhezhaoList and zhezhaoSpriteList must stay parallel and equally long. For example,
			// Scene[0]=5 with zhezhaoList=[3,5] assigns zhezhaoSpriteList[1]. An id of 0 is never
			// matched, and an id that is not in the list leaves the slot's sprite unchanged; if an
			// id appears twice, the last match wins.
			for (int i = 0; i< Singleton<GameSceneManager>.Instance.gameBgManager.zhezhaoList.Count; i++) {
				if(mapItem.Scene[0].Equals(Singleton<GameSceneManager>.Instance.gameBgManager.zhezhaoList[i]) && mapItem.Scene[0] != 0){
					zhehzaoObj[0].sprite = Singleton<GameSceneManager>.Instance.gameBgManager.zhezhaoSpriteList[i];
				}
				if(mapItem.Scene[1].Equals(Singleton<GameSceneManager>.Instance.gameBgManager.zhezhaoList[i]) && mapItem.Scene[1] != 0){
					zhehzaoObj[1].sprite = Singleton<GameSceneManager>.Instance.gameBgManager.zhezhaoSpriteList[i];
				}
				if(mapItem.Scene[2].Equals(Singleton<GameSceneManager>.Instance.gameBgManager.zhezhaoList[i]) && mapItem.Scene[2] != 0){
					zhehzaoObj[2].sprite = Singleton<GameSceneManager>.Instance.gameBgManager.zhezhaoSpriteList[i];
				}
			}
			// Scene[3] to Scene[6] go through the same parallel lookup and fill qianjingObj[0] to
			// [3] in order.
			for (int i = 0; i< Singleton<GameSceneManager>.Instance.gameBgManager.qianjingList.Count; i++) {
				if(mapItem.Scene[3].Equals(Singleton<GameSceneManager>.Instance.gameBgManager.qianjingList[i]) && mapItem.Scene[3] != 0){
					qianjingObj[0].sprite = Singleton<GameSceneManager>.Instance.gameBgManager.qianjingSpriteList[i];
				}
				if(mapItem.Scene[4].Equals(Singleton<GameSceneManager>.Instance.gameBgManager.qianjingList[i]) && mapItem.Scene[4] != 0){
					qianjingObj[1].sprite = Singleton<GameSceneManager>.Instance.gameBgManager.qianjingSpriteList[i];
				}
				if(mapItem.Scene[5].Equals(Singleton<GameSceneManager>.Instance.gameBgManager.qianjingList[i]) && mapItem.Scene[5] != 0){
					qianjingObj[2].sprite = Singleton<GameSceneManager>.Instance.gameBgManager.qianjingSpriteList[i];
				}
				if(mapItem.Scene[6].Equals(Singleton<GameSceneManager>.Instance.gameBgManager.qianjingList[i]) && mapItem.Scene[6] != 0){
					qianjingObj[3].sprite = Singleton<GameSceneManager>.Instance.gameBgManager.qianjingSpriteList[i];
				}
			}
		}else{
			zhehzaoObj[0].gameObject.SetActive(false);
			zhehzaoObj[1].gameObject.SetActive(false);
			zhehzaoObj[2].gameObject.SetActive(false);
			qianjingObj[0].gameObject.SetActive(false);
			qianjingObj[1].gameObject.SetActive(false);
			qianjingObj[2].gameObject.SetActive(false);
			qianjingObj[3].gameObject.SetActive(false);
		}

		// This runs whatever the map type, so the two single renderers are shown or hidden even on
		// MapType 4 maps.
		if(mapItem.Scene[7] == 0){
			qiangjng_spicalObj.gameObject.SetActive(false);
		}else{
			qiangjng_spicalObj.gameObject.SetActive(true);
		}
		if(mapItem.Scene[8] == 0){
			qiangjing_bossObj.gameObject.SetActive(false);
		}else{
			qiangjing_bossObj.gameObject.SetActive(true);
		}

		// Scene[9] has no zero check, unlike Scene[7] and [8], and both earths always receive the
		// same sprite.
		for (int i = 0; i< Singleton<GameSceneManager>.Instance.gameBgManager.spcailList.Count; i++) {
			if(mapItem.Scene[7].Equals(Singleton<GameSceneManager>.Instance.gameBgManager.spcailList[i]) && mapItem.Scene[7] != 0){
				qiangjng_spicalObj.sprite = Singleton<GameSceneManager>.Instance.gameBgManager.spcailSpriteList[i];
			}
			if(mapItem.Scene[8].Equals(Singleton<GameSceneManager>.Instance.gameBgManager.spcailList[i]) && mapItem.Scene[8] != 0){
				qiangjing_bossObj.sprite = Singleton<GameSceneManager>.Instance.gameBgManager.spcailSpriteList[i];
			}
			if(mapItem.Scene[9].Equals(Singleton<GameSceneManager>.Instance.gameBgManager.spcailList[i])){
				earths[0].sprite = Singleton<GameSceneManager>.Instance.gameBgManager.spcailSpriteList[i];
				earths[1].sprite = Singleton<GameSceneManager>.Instance.gameBgManager.spcailSpriteList[i];
			}
		}
	}
}
