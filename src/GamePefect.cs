/*
 * Each time the object is enabled, it activates taskOvers from index 1 onward at 0.35-second
 * steps, then despawns itself from the map pool and loads ResultScene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class GamePefect : MonoBehaviour {
	public GameObject[] taskOvers;

	void OnEnable() {
		StartCoroutine(show());
	}

	private IEnumerator show() {
		yield return new WaitForSeconds(0.35f);
		for (int i = 1; i < taskOvers.Length; i++) {
			taskOvers[i].SetActive(true);
			yield return new WaitForSeconds(0.35f);
		}
		yield return new WaitForSeconds(0.5f);
		Singleton<MapPrefabPoolManager>.Instance.spawnPool.Despawn (base.transform);
		Application.LoadLevel ("ResultScene");
	}
}
