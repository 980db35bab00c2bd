/*
 * Returns this pooled tip to the spawn pool after three seconds.
 */
using UnityEngine;

public class GoNextWaveTip : MonoBehaviour {

	float timer = 0;

	void Update(){
		timer += Time.deltaTime;
		if(timer >= 3){
			timer = 0;
			Singleton<GamePrefabPoolManager>.Instance.spawnPool.Despawn(this.transform);
		}
	}

}
